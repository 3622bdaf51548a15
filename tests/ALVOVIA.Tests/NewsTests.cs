/*
 * Exercises the news home screen, its category model NewsMap, the channel-sorting screen, the
 * pull-to-refresh header and footer, and the article web pages against the local test server. The
 * helpers send TestPhone commands, read the on-screen view tree, reach non-public outlets through
 * reflection, or call the server's JSON API directly to read the score and the user's saved
 * categories. Most tests begin with Start, which resets phone and server and waits until NewsMap
 * has data, so assertions do not race the first load; Start(restart: true) keeps both, to check
 * what survived.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using ALVOVIA.BLL;
using ALVOVIA.Common;
using ALVOVIA.WebApi;
using CoreGraphics;
using Foundation;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json.Linq;
using SDWebImage;
using SolraVex;
using UIKit;
using Xunit;

namespace ALVOVIA.Tests
{
	public class NewsTests
	{
		/// <summary>
		/// Covers non-public and static members, so Outlet can read outlets that are not public.
		/// </summary>
		const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance;
		static readonly string Base = "http://127.0.0.1:" + TestPhone.Port;

		static void Start(bool restart = false, bool login = false)
		{
			// A restart keeps saved settings and the server's data; a fresh start clears both.
			TestPhone.Start(clearSaved: !restart, freshServer: !restart);
			// Blocks until NewsMap has finished initialising and at least one category holds news.
			Until(() => NewsMap.Instance.IsInitComplete && NewsMap.Instance.Cats.Any(c => c.NewsData != null));
			if (login) { TestPhone.Login(); Do("back"); }
		}

		static List<string> Do(params string[] c) => TestPhone.Do(c);
		static string J(params object[] v) => string.Join("|", v);
		/// <summary>
		/// Polls at most 100 times, 100 ms apart, about 10 seconds; it never fails itself, so the
		/// assertion that follows reports any timeout.
		/// </summary>
		static void Until(Func<bool> ok) { for (int i = 0; i < 100 && !ok(); i++) Do("wait 100"); }
		/// <summary>
		/// Pre-order walk: a view, then each subview's tree in order.
		/// </summary>
		static IEnumerable<UIView> Tree(UIView v) => new[] { v }.Concat(v.Subviews.SelectMany(Tree));
		static string Texts(UIView v) => string.Join(",", Tree(v).OfType<UILabel>().Select(l => l.Text).Where(t => t != null));
		/// <summary>
		/// Draggable labels whose parent passes the filter, in reading order: top to bottom, then
		/// left to right.
		/// </summary>
		static string Labels(Func<UIView, bool> at) => string.Join(",", Tree(Phone.Top.View).OfType<DraggableLabel>()
			.Where(l => at(l.Superview)).OrderBy(l => l.Frame.Y).ThenBy(l => l.Frame.X).Select(l => l.Text));
		/// <summary>
		/// Chosen channels sit directly on the top view and the others inside a scroll view; the
		/// result reads "chosen|others".
		/// </summary>
		static string Sorted() => J(Labels(v => v == Phone.Top.View), Labels(v => v is UIScrollView));
		static string Pushed(List<string> shown) => J(shown.Where(l => l.StartsWith("[push]")).ToArray());
		/// <summary>
		/// Table rows are the screen dump's lines indented by four spaces and starting with "[".
		/// </summary>
		static List<string> Rows() => TestPhone.Screen().Split('\n').Where(l => l.StartsWith("    [")).ToList();
		static T Outlet<T>(string name) => (T)Phone.Top.GetType().GetProperty(name, Any).GetValue(Phone.Top);
		/// <summary>
		/// StopAsync runs on the thread pool, and the caller blocks until the server has stopped.
		/// </summary>
		static void Stop(WebApplication s) { Task.Run(() => s.StopAsync()).Wait(); }
		static bool ErrorShown => !Outlet<UIView>("vWebError").Hidden;
		static void Push(UIViewController c) { Phone.Top.NavigationController.PushViewController(c, true); }
		static List<string> Fire(string ev, string arg)
		{
			// Raises a bridge event in the first web view in the tree, then lets the app react for
			// half a second.
			cdeutsch.JsBridgeExtensions.FireEvent(Tree(Phone.Top.View).OfType<UIWebView>().First(), ev, arg);
			return Do("wait 500");
		}

		static JToken Post(string name, object body)
		{
			var r = new HttpClient().PostAsync(Base + "/" + name, new StringContent(JObject.FromObject(body).ToString())).Result;
			// Only the "data" member of the reply is returned.
			return JObject.Parse(r.Content.ReadAsStringAsync().Result)["data"];
		}
		static int Score() => (int)Post("score_info", new { account = "13800000000" })["remain_score"];
		/// <summary>
		/// The user's category ids as the server keeps them, comma-joined in server order.
		/// </summary>
		static string MyCats() => string.Join(",", Post("my_article_cat", new { AuthManager.Session.Txtauth }).Select(c => (string)c["cat_id"]));

		[Fact]
		public void CategoriesComeInTheUsersOrder()
		{
			Start();
			// Default tabs: the manage entry, then the five categories.
			Assert.Equal("栏目管理,头条,科技,体育,娱乐,图片", Labels(v => true));
			// The order is changed on the server alone; only after a restart that keeps server
			// data does home show 3 (体育) then 1 (头条).
			Post("article_cat_mod", new { AuthManager.Session.Txtauth, iText = "3,1" });
			Start(restart: true);
			Assert.Equal("栏目管理,体育,头条", Labels(v => true));
		}

		[Fact]
		public void NewsMapResetsAndMarksNewNews()
		{
			Start();
			var map = NewsMap.Instance;
			// Lookup by id returns null for an id with no category.
			Assert.Equal("体育|True", J(map["3"].cat_title, map["9"] == null));
			// A pending pushed article id makes re-creation mark every category as having new
			// news, and the id is consumed.
			NewsMap.PushArticleID = "11";
			NewsMap.CreateInstance();
			Do("wait 300");
			Assert.All(map.Cats, c => Assert.Equal(NewsLoadEnum.NewNews, c.NewsLoadStatus));
			Assert.Null(NewsMap.PushArticleID);
			Do("tap 夜市经济带动消费增长", "back", "wait 500");
			// Opening an article from category 1 and coming back turns its status to online data.
			Assert.Equal(NewsLoadEnum.OnLineData, map["1"].NewsLoadStatus);

			// Keeping only 2 and 1 adds nothing and drops the other three categories.
			map.ResetByUserCat("2,1", out var added, out var removed);
			Assert.Equal("0|体育,娱乐,图片", J(added.Count, string.Join(",", removed.Select(c => c.cat_title))));
			// Swapping 1 for 3 reports one addition and one removal, and the new list is saved on
			// the server.
			map.ResetByUserCat("3,2", out added, out removed);
			Assert.Equal("体育|头条|3,2", J(added.Single().cat_title, removed.Single().cat_title, MyCats()));
			// A list naming id 9, which has no category, leaves both the local list and the
			// server's list unchanged.
			map.ResetByUserCat("4,9", out added, out removed);
			Assert.Equal("-1,3,2|3,2", J(string.Join(",", map.Cats.Select(c => c.cat_id)), MyCats()));
		}

		[Fact]
		public void NewsMapLoadsAfterAFailedStart()
		{
			Start();
			// The phone restarts with the server down, so its first category load fails; the
			// server then returns on the same port and a re-created NewsMap must load the full
			// list.
			TestPhone.StopServer();
			TestPhone.Start(clearSaved: false, freshServer: false);
			// The server started here is stopped in finally even when an assertion fails.
			var up = Server.ServerApp.Start(TestPhone.Port);
			try
			{
				NewsMap.CreateInstance();
				Until(() => Labels(v => true) != "");
				Assert.Equal("栏目管理,头条,科技,体育,娱乐,图片", Labels(v => true));
			}
			finally { Stop(up); }
		}

		[Fact]
		public void HomeListsPagesAndOpensArticles()
		{
			Start();
			// Row 0 is an ad; news rows follow.
			Assert.StartsWith("    [0] 下载客户端领积分|    [1] 公共WiFi覆盖主要商圈 |", J(Rows().ToArray()));
			// Scrolling down 500 points loads the next page, until category 1 reports it holds
			// everything.
			Do("scroll tvNews 0 500");
			Until(() => NewsMap.Instance["1"].IsLoadAllData);
			// Thirteen rows in all: twelve news plus the ad.
			Assert.StartsWith("    [12] 城市地铁新线今日开通", Rows().Last());
			Do("tap 科技");
			Until(() => NewsMap.Instance["2"].NewsData != null);
			Assert.Equal(4, Rows().Count);
			var shown = Do("tap 家用路由器选购指南", "wait 500", "back", "tap 图片", "wait 500", "tap 雪后古镇");
			// The web line shows the URL the page loaded and its HTTP status.
			Assert.Contains("[web] " + Base + "/article/14.htm -> 200", shown);
			Assert.Equal("[push] NewsWebViewController|[push] NewsPicsDetailViewController", Pushed(shown));
		}

		[Fact]
		public void CategoryPagesToTheEndAndFailures()
		{
			Start();
			var cat = NewsMap.Instance["1"];
			var first = cat.LastReloadTime;
			// First page: page index 1, ten news, one ad, more to come.
			Assert.Equal("1|10|1|False", J(cat.PageIndex, cat.NewsData.Count, cat.AdData.Count, cat.IsLoadAllData));
			Do("scroll tvNews 0 500");
			Until(() => cat.IsLoadAllData);
			Do("scroll tvNews 0 700", "wait 300", "tap 科技", "wait 500", "tap 头条");
			// After paging to the end and switching away and back, the category still has page 2,
			// twelve news and thirteen rows.
			Assert.Equal("2|12|13", J(cat.PageIndex, cat.NewsData.Count, Rows().Count));
			// Pulling down reloads from page 1: ten news again, more to load, and a newer reload
			// time.
			Do("scroll tvNews 0 -100");
			Until(() => !cat.IsLoadAllData);
			Assert.Equal("1|10|True", J(cat.PageIndex, cat.NewsData.Count, cat.LastReloadTime > first));
			TestPhone.StopServer();
			// A failed reload toasts the HTTP error and keeps the ten news and the ad on screen.
			var shown = Do("scroll tvNews 0 -100", "wait 500");
			Assert.Contains(shown, l => l.StartsWith("[toast] " + ALVOVIA.ErrorCode.HttpClientOperError.Message));
			Assert.Equal(11, Rows().Count);
		}

		[Fact]
		public void PullDownResetsTheHeader()
		{
			Start();
			var saved = NSUserDefaults.StandardUserDefaults;
			// A placeholder in the saved last-refresh text shows that the refresh overwrites it
			// with today's date.
			saved.SetString("-", "YPRefreshTableView_LastRefresh");
			var first = NewsMap.Instance["1"].LastReloadTime;
			var t = Outlet<YPPullTableView>("tvNews");
			// With no background view the header takes PullBackgroundColor, read back as #FF0000.
			t.BackgroundView = null;
			t.PullBackgroundColor = UIColor.Red;
			Do("scroll tvNews 0 -100");
			// Lays the table out so the header and footer texts are set before they are read.
			t.LayoutSubviews();
			Until(() => NewsMap.Instance["1"].LastReloadTime > first);
			var date = saved.StringForKey("YPRefreshTableView_LastRefresh");
			Assert.StartsWith("最后更新: " + DateTime.Now.ToString("yyyy-MM-dd"), date);
			// After loading, the header is back to its idle texts and the top inset is back to 0.
			Assert.Equal(date + ",下拉刷新|上拉加载更多...|0|#FF0000", J(Texts(t.refreshView), Texts(t.loadMoreView), t.ContentInset.Top, t.refreshView.BackgroundColor));
		}

		[Fact]
		public void PullTextsFollowTheDrag()
		{
			// The header is driven directly with a fake dragging scroll view, with no table or
			// TestPhone.
			var f = new Finger();
			var h = new YPRefreshTableHeaderView(f.Bounds) { _delegate = new Pulled() };
			var seen = new List<string>();
			// Offset -70 shows the release prompt and -60 the pull prompt, so the switch lies
			// between 60 and 70 points of pull.
			foreach (var y in new[] { -60, -70, -60, -70 }) { f.ContentOffset = new CGPoint(0, y); h.YPRefreshScrollViewDidScroll(f); seen.Add(Texts(h)); }
			// The first release past the threshold triggers one refresh; the second comes while
			// still loading and adds none, so the count stays 1.
			h.YPRefreshScrollViewDidEndDragging(f);
			h.YPRefreshScrollViewDidEndDragging(f);
			h.YPRefreshScrollViewDidScroll(f);
			seen.Add(Texts(h) + Pulled.N);
			// Finishing the load restores the pull text and scrolls back to offset 0.
			h.YPRefreshScrollViewDataSourceDidFinishedLoading(f);
			seen.Add(Texts(h) + f.ContentOffset.Y);
			var m = new YPLoadMoreTableFooterView(f.Bounds) { _delegate = new Pulled.More() };
			// 412 plus the 568-point height reaches 980, 20 points past the 960-point content end,
			// which shows the footer's release prompt; releasing then triggers a load, taking the
			// shared count to 2.
			f.ContentOffset = new CGPoint(0, 412);
			m.EgoRefreshScrollViewDidScroll(f);
			seen.Add(Texts(m));
			m.EgoRefreshScrollViewDidEndDragging(f);
			Assert.Equal("下拉刷新|松开后重新加载...|下拉刷新|松开后重新加载...|努力更新中...1|下拉刷新0|松开加载更多...|努力加载中...2", J(seen.Concat(new[] { Texts(m) + Pulled.N }).ToArray()));
		}

		class Finger : UIScrollView
		{
			/// <summary>
			/// A 320 by 568 frame with 960 points of content, so it scrolls 392 points down before
			/// overscrolling.
			/// </summary>
			public Finger() : base(new CGRect(0, 0, 320, 568)) { ContentSize = new CGSize(320, 960); }
			/// <summary>
			/// Always reports a finger on screen, so the header and footer react as during a drag.
			/// </summary>
			public override bool Dragging => true;
		}

		class Pulled : YPRefreshTableHeaderDelegate
		{
			/// <summary>
			/// Shared by the header and footer delegates; the expected texts assume it starts at 0.
			/// </summary>
			public static int N;
			public override void YPRefreshTableHeaderDidTriggerRefresh(YPRefreshTableHeaderView view) => N++;
			public class More : LoadMoreTableFooterDelegate
			{
				public override void LoadMoreTableFooterDidTriggerLoadMore(YPLoadMoreTableFooterView view) => N++;
			}
		}

		[Fact]
		public void SortingSavesTheOrder()
		{
			Start();
			// Double-tapping 图片 moves it to the other channels, and dragging 头条 75 points right
			// swaps it with 科技.
			Do("tap 栏目管理", "tap 图片 2", "drag 头条 75 0");
			Assert.Equal("科技,头条,体育,娱乐|财经,旅游,图片", Sorted());
			// The bar button saves the order.
			Assert.Contains("[toast] 保存成功!", Do("bar"));
			Do("back", "wait 500");
			// Back on home, the tabs and the server both follow the new order, with 科技 as id 2 and
			// 头条 as id 1.
			Assert.Equal("栏目管理,科技,头条,体育,娱乐|2,1,3,4", J(Labels(v => true), MyCats()));
			// A restart that keeps server data reopens the sorter in the saved order.
			Start(restart: true);
			Do("tap 栏目管理");
			Assert.Equal("科技,头条,体育,娱乐|财经,旅游,图片", Sorted());
		}

		[Fact]
		public void SortingDragsWithinTheLimits()
		{
			Start();
			Do("tap 栏目管理");
			// Dragging 图片 out works but shows a hint toast, leaving four chosen; moving 娱乐 out, by
			// drag or double tap, is then refused because fewer than four would stay.
			Assert.Contains("[toast] 已定义到常看频道里了，双击可返回开头", Do("drag 图片 0 300"));
			Assert.Contains("[toast] 至少选择4项哦~", Do("drag 娱乐 0 300"));
			Assert.Contains("[toast] 至少选择4项哦~", Do("tap 娱乐 2"));
			// A 5-point drag changes nothing.
			Do("drag 头条 0 5");
			Assert.Equal("头条,科技,体育,娱乐|财经,旅游,图片", Sorted());
			// Dragging up 250 points moves channels into the chosen group, up to six; a seventh is
			// refused and the order stays as it was.
			Do("drag 图片 0 -250", "drag 财经 0 -250");
			Assert.Equal("头条,科技,体育,娱乐,图片,财经|旅游", Sorted());
			Assert.Contains("[toast] 最多选择6项哦~", Do("drag 旅游 0 -250"));
			Assert.Equal("头条,科技,体育,娱乐,图片,财经|旅游", Sorted());
		}

		[Fact]
		public void ArticlePageSharesAndComments()
		{
			Start(login: true);
			// Reading and sharing the article add 15 points on the server between the two score
			// reads.
			var score = Score();
			var shown = Do("tap 夜市经济带动消费增长", "wait 500", "tap vShare", "wait 500", "tap vComment", "back", "tap vLeaveMessage", "back", "tap vBack");
			Assert.Contains("[web] " + Base + "/article/11.htm -> 200", shown);
			Assert.Contains(shown, l => l.StartsWith("[share] 夜市经济带动消费增长") && l.Contains(Base + "/article/11.htm"));
			Assert.Equal("[push] NewsWebViewController|[push] ReplyCommentController|[push] CommunicateMessageController", Pushed(shown));
			Assert.Equal(score + 15, Score());
			// A page built by hand shares with the title from strArticle, which is set after the
			// push.
			var page = new NewsWebViewController();
			Push(page);
			page.strArticle = "{\"title\":\"夜市\",\"url\":\"" + Base + "/article/11.htm\"}";
			Assert.Contains(Do("tap vShare", "wait 500"), l => l.StartsWith("[share] 夜市"));
		}

		[Fact]
		public void WebPagesShowErrorAndReload()
		{
			Start();
			// With the server down, both the article page and a home web page show their error
			// view.
			TestPhone.StopServer();
			Do("tap 夜市经济带动消费增长", "wait 300");
			Assert.True(ErrorShown);
			Push(new NewsHomeWebViewController { webUrl = Base + "/pages/find.htm" });
			Do("wait 300");
			Assert.True(ErrorShown);
			var up = Server.ServerApp.Start(TestPhone.Port);
			try
			{
				// On the home web page tapping the error view asks first; alert 0 reloads it now
				// that the server is back.
				Assert.Contains("[alert] 提示 | 您要刷新此页面吗？ | 确定, 取消", Do("tap vWebError"));
				Assert.Contains("[web] " + Base + "/pages/find.htm -> 200", Do("alert 0", "wait 300"));
				Assert.False(ErrorShown);
				Do("back");
				// On the article page the tap reloads the article.
				Assert.Contains("[web] " + Base + "/article/11.htm -> 200", Do("tap vWebError", "wait 300"));
				Assert.False(ErrorShown);
			}
			finally { Stop(up); }
		}

		[Fact]
		public void CustomPageFontLevelAndEvents()
		{
			Start(login: true);
			var score = Score();
			Push(new NewsCustomWebViewController { article_id = "24", type = "1" });
			// The font level is whichever of vA1..vA6 is painted orange, compared by the colours'
			// string form; First throws if none is.
			Func<string> level = () => "vA" + Enumerable.Range(1, 6).First(i => "" + Outlet<UIView>("vA" + i).BackgroundColor == "" + UIColor.Orange);
			Assert.Contains("[web] " + Base + "/article/24.htm -> 200", Do("wait 500"));
			Assert.Equal("vA2", level());
			// Page script sets the font adjustment; 50 selects level 4 and is kept in
			// FontStyleHeper.
			Fire("axon.active.setfontsize", "StandardStyle =50");
			Assert.Equal("vA4|50", J(level(), FontStyleHeper.Instance.fontSizeAdjust));
			var mine = UserHelper.Instance.User.score;
			// Two gold events, with arguments 1 and 0, add 17 points both on the server and
			// locally.
			Fire("axon.active.addGold", "1");
			Fire("axon.active.addGold", "0");
			Assert.Equal(J(score + 17, mine + 17), J(Score(), UserHelper.Instance.User.score));
			Assert.Contains("[toast] 成功保存到相册", Fire("axon.active.download", Base + "/images/album2.png"));
			// Argument 1 opens the picture viewer at the second of three pictures, whose caption
			// is empty.
			Fire("axon.active.download", "1");
			Func<string> pic = () => J(Outlet<UILabel>("lblPicIndex").Text, Outlet<UITextView>("txtPicAlt").Text);
			Assert.Equal("2/3|", pic());
			// Scrolling the pager to x 640, two 320-point pages along, shows the third picture and
			// its caption.
			Do("scroll scrollView 640 0");
			Assert.Equal("3/3|屋檐冰挂", pic());
			Assert.Equal("[push] NewsPhotoNewsDetailsController", Pushed(Do("scroll scrollView 0 0", "tap txtPicAlt", "back")));
			var shown = Do("back", "tap vShare", "wait 1000");
			// After sharing, no gesture recogniser is left on the page's view and vShare keeps
			// exactly one.
			Assert.Equal("0|1", J(Phone.Top.View.GestureRecognizers.Length, Outlet<UIView>("vShare").GestureRecognizers.Length));
			shown.AddRange(Do("tap vComment", "back", "tap vLeaveMessage", "back", "tap vBack"));
			Assert.Contains(shown, l => l.StartsWith("[share] 雪后古镇") && l.Contains(Base + "/article/24.htm"));
			Assert.Equal("[push] News_Comments|[push] NewsLeaveMessageController", Pushed(shown));
			Push(new NewsCustomWebViewController { article_id = "24", type = "1" });
			Do("wait 500");
			// On a second page, font size 0 returns to level 2, and one more gold event brings the
			// total gain to 19.
			Fire("axon.active.setfontsize", "StandardStyle =0");
			Fire("axon.active.addGold", "0");
			Assert.Equal(J("vA2", score + 19), J(level(), Score()));
			// A memory warning before leaving must not make the back tap throw.
			Phone.Top.DidReceiveMemoryWarning();
			Assert.DoesNotContain(Do("tap vBack"), l => l.StartsWith("[exception]"));
			Push(new NewsCustomWebViewController { article_id = "99", type = "1" });
			// An id the server does not know shows a not-found HUD.
			Assert.Contains("[hud] 文章不存在", Do("wait 300"));
		}

		[Fact]
		public void AlbumPicturesAndReadReward()
		{
			Start(login: true);
			var score = Score();
			Do("tap 图片", "wait 500", "tap 雪后古镇", "wait 500");
			var pics = Tree(Phone.Top.View).OfType<UIImageView>().Where(v => v.Superview is UIScrollView).ToList();
			// The album shows the three server pictures in order, each one loaded.
			Assert.Equal(new[] { 1, 2, 3 }.Select(i => Base + "/images/album" + i + ".png"), pics.Select(v => v.GetImageUrl().AbsoluteString));
			Assert.All(pics, v => Assert.NotNull(v.Image));
			Assert.All(((NewsPicsDetailViewController)Phone.Top).imvGolds, v => Assert.True(v.Hidden));
			Assert.False(NewsPicsDetailViewController.myTimerStatus);
			Do("back", "tap 雪后古镇", "wait 500", "back");
			// Two visits to the album, with no timer running, add 2 points.
			Assert.Equal(score + 2, Score());
			// With eight other ids already in the view history, two more visits add 4 points and
			// the history stays at eight entries.
			NewsPicsDetailViewController.ViewHistory = Enumerable.Range(30, 8).Select(i => "" + i).ToList();
			Do("tap 雪后古镇", "wait 500", "back", "tap 雪后古镇", "wait 500");
			Assert.Equal(J(score + 6, 8), J(Score(), NewsPicsDetailViewController.ViewHistory.Count));
		}
	}
}
