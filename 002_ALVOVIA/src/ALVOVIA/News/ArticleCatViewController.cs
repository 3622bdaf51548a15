/*
 * Runs the news home screen: a horizontally scrolling bar of category labels built from NewsMap,
 * over a pull table of the current category's ads and articles. ViewDidLoad polls every 0.1 s
 * until NewsMap reports it has loaded, then ShowCats builds the bar and SwitchTo picks a category.
 * SwitchTo and LoadNews share the current field, which NewsSource reads to fill rows.
 * NewsPullTableView turns pull-to-refresh into LoadNews(true) and load-more into LoadNews(false),
 * and one loading flag lets only one load run at a time. When the screen comes back,
 * ViewWillAppear rebuilds the bar, switches category or reloads fresh news, in that priority.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreGraphics;
using Foundation;
using Newtonsoft.Json;
using SDWebImage;
using SolraVex;
using UIKit;
using ALVOVIA.BLL;
using ALVOVIA.Model;

namespace ALVOVIA
{
    /// <summary>
    /// The news home: a bar of the user's categories (the "-1" entry opens the category sorting) over the
    /// current category's articles, pulled down to reload and up for the next page.
    /// </summary>
    [Register("ArticleCatViewController")]
    public class ArticleCatViewController : BaseViewController
    {
        /// <summary>
        /// Category labels a row in the category sorting.
        /// </summary>
        public static int CatetoryRowNum
        {
            get { return AlvoViaDelegate.XAlign; }
        }

        /// <summary>
        /// Place of the current category among the user's categories.
        /// </summary>
        public int Idx;

        /// <summary>
        /// Starts as an empty-frame placeholder so it is not null before the first SwitchTo
        /// replaces it with the chosen bar label.
        /// </summary>
        public DraggableLabel CurriDraggableLabel = new DraggableLabel(CGRect.Empty);

        /// <summary>
        /// The category to show when this screen comes back.
        /// </summary>
        public string ShowSwitchItemID;

        /// <summary>
        /// Set when the category sorting saved a new order: the bar is built again when this screen comes back.
        /// </summary>
        public bool ShowReloadData;

        /// <summary>
        /// The category whose rows the table shows; NewsSource and LoadNews read it, and only
        /// SwitchTo sets it.
        /// </summary>
        internal NewsCat current;
        /// <summary>
        /// Bar labels in bar order, including the "-1" sorting entry; Idx and the empty check in
        /// ViewWillAppear depend on this list.
        /// </summary>
        readonly List<DraggableLabel> catLabels = new List<DraggableLabel>();
        /// <summary>
        /// True while a category load is awaited; other LoadNews calls then skip loading but still
        /// reset the pull spinners.
        /// </summary>
        bool loading;

        [Outlet]
        UIScrollView svCatBar { get; set; }

        [Outlet]
        NewsPullTableView tvNews { get; set; }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            AppCM.PCurrentArticleCat = this;
            Title = "资讯";
            svCatBar.Frame = new CGRect(0, 0, View.Bounds.Width, 40);
            tvNews.Frame = new CGRect(0, 40, View.Bounds.Width, View.Bounds.Height - 40);
            // Must be set before any pull, since NewsPullTableView calls Owner.LoadNews without a
            // null check.
            tvNews.Owner = this;
            // All three cell nibs are registered before the source is set, because GetCell
            // dequeues them by key and casts the result.
            tvNews.RegisterNibForCellReuse(NewsTableViewCell.Nib, NewsTableViewCell.Key);
            tvNews.RegisterNibForCellReuse(NewsPicsTablViewCell.Nib, NewsPicsTablViewCell.Key);
            tvNews.RegisterNibForCellReuse(NewsMainRollAdTableViewCell.Nib, NewsMainRollAdTableViewCell.Key);
            tvNews.Source = new NewsSource(this, tvNews);

            // CreateInstance runs only when no map exists, so an existing map and its loaded state
            // are kept.
            if (NewsMap.Instance == null)
            {
                NewsMap.CreateInstance();
            }
            // The categories come from the server at start: show them once they are there.
            NSTimer.CreateRepeatingScheduledTimer(0.1, t =>
            {
                // The timer invalidates itself on the first tick that sees the map ready, so
                // ShowCats runs once from here; until then it fires every 0.1 s.
                if (NewsMap.Instance != null && NewsMap.Instance.IsInitComplete)
                {
                    t.Invalidate();
                    ShowCats();
                }
            });
        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
            var map = NewsMap.Instance;
            // Before the first ShowCats there are no labels to refresh; the timer from ViewDidLoad
            // will build the bar.
            if (map == null || !map.IsInitComplete || catLabels.Count == 0)
            {
                return;
            }
            // A saved sort takes priority over a pending switch; ShowCats reads ShowSwitchItemID
            // itself, so that request still applies after the rebuild.
            if (ShowReloadData)
            {
                ShowReloadData = false;
                // Selected category ids in saved order, joined as for example "3,7,12" for
                // ResetByUserCat.
                var ids = DataAccess.GetArticleCatList().Where(c => c.is_select == 1).Select(c => c.cat_id);
                List<all_article_cat_resp> newCats, delCats;
                map.ResetByUserCat(string.Join(",", ids), out newCats, out delCats);
                ShowCats();
            }
            else if (ShowSwitchItemID != null)
            {
                SwitchTo(ShowSwitchItemID);
                // Cleared after switching so the request applies to one return only.
                ShowSwitchItemID = null;
            }
            else if (current != null && current.NewsLoadStatus == NewsLoadEnum.NewNews)
            {
                // Only a category marked NewNews is reloaded; otherwise the table keeps what it
                // shows.
                LoadNews(true);
            }
        }

        /// <summary>
        /// Builds the bar from the news map and shows the category asked for, else the current one, else the first.
        /// </summary>
        void ShowCats()
        {
            // Old labels leave the scroll view and the list so a rebuild does not stack them.
            foreach (var old in catLabels)
            {
                old.RemoveFromSuperview();
            }
            catLabels.Clear();
            nfloat x = 0;
            foreach (var cat in NewsMap.Instance.Cats)
            {
                var label = new DraggableLabel(CGRect.Empty);
                label.InitLabel(cat.cat_title, cat.cat_id, false, null);
                label.TextAlignment = UITextAlignment.Center;
                // The "-1" entry is 80 points wide, the others 60, each followed by a 5-point gap;
                // for example, that entry plus three categories end at x = 85 + 3 × 65 = 280, the
                // content width.
                nfloat width = cat.cat_id == "-1" ? 80 : 60;
                label.Frame = new CGRect(x, 5, width, 30);
                x += width + 5;
                // The closure captures this iteration's label, so each tap acts on its own
                // category.
                label.AddGestureRecognizer(new UITapGestureRecognizer(() => CatTouch(label)));
                svCatBar.AddSubview(label);
                catLabels.Add(label);
            }
            svCatBar.ContentSize = new CGSize(x, svCatBar.Frame.Height);

            // Pick order is the requested id, then the current category, each only if the new bar
            // still has it; if neither is there, the first label other than "-1" is used.
            var show = new[] { ShowSwitchItemID, current == null ? null : current.cat_id }
                .FirstOrDefault(id => id != null && catLabels.Any(l => l.ID == id));
            // Consumed here so a later appearance does not repeat the switch.
            ShowSwitchItemID = null;
            // If the bar holds nothing but "-1", the id is null and SwitchTo leaves everything as
            // it was.
            SwitchTo(show ?? catLabels.Select(l => l.ID).FirstOrDefault(id => id != "-1"));
        }

        void CatTouch(DraggableLabel label)
        {
            if (label.ID == "-1")
            {
                NavigationController.PushViewController(new CatSortingViewController(), true);
            }
            else
            {
                SwitchTo(label.ID);
            }
        }

        void SwitchTo(string catId)
        {
            // A null id or an id unknown to the map leaves the current category and label colours
            // untouched.
            var cat = catId == null ? null : NewsMap.Instance[catId];
            if (cat == null)
            {
                return;
            }
            current = cat;
            NewsMap.Instance.CurrentCatId = catId;
            // First throws when no bar label has this id, so the map and the bar must hold the
            // same ids.
            CurriDraggableLabel = catLabels.First(l => l.ID == catId);
            // Bar position less one; for example, the third label gives Idx 1.
            Idx = catLabels.IndexOf(CurriDraggableLabel) - 1;
            foreach (var label in catLabels)
            {
                label.TextColor = label == CurriDraggableLabel ? UIColor.Red : AppCM.HexStringToColor("#404040");
            }
            // The table reloads at once from the new category, showing any cached articles while a
            // load runs.
            tvNews.ReloadData();
            // Page one is loaded when nothing is cached or the cached articles are not marked
            // OnLineData.
            if (cat.NewsData == null || cat.NewsLoadStatus != NewsLoadEnum.OnLineData)
            {
                LoadNews(true);
            }
        }

        /// <summary>
        /// Page one again (reload) or the next page of the current category, until the server has no more.
        /// </summary>
        internal async void LoadNews(bool reload)
        {
            // Kept in a local so a category switch during the await cannot redirect the result;
            // the table is redrawn only if that category is still current.
            var cat = current;
            // Load-more stops once IsLoadAllData is set; a reload goes ahead unless another load
            // is running.
            if (cat != null && !loading && (reload || !cat.IsLoadAllData))
            {
                loading = true;
                // Load yields an error text or null, and a text is shown as a toast.
                var error = await cat.Load(reload);
                loading = false;
                if (error != null)
                {
                    AlvoViaDelegate.ToastMsg(error, 2);
                }
            }
            if (cat == current)
            {
                tvNews.ReloadData();
            }
            // Both spinners are stopped on every path, including skipped loads, so a pull does not
            // stay spinning.
            tvNews.PullTableIsRefreshing = false;
            tvNews.PullTableIsLoadingMore = false;
        }

        /// <summary>
        /// An album opens in the picture pages, any other article in the article page.
        /// </summary>
        internal void OpenArticle(article_list_resp article)
        {
            // The whole list entry goes to the next page as JSON.
            var json = JsonConvert.SerializeObject(article);
            // content_type "2" is the same test NewsSource uses to choose the 120-point row and
            // the picture cell.
            if (article.content_type == "2")
            {
                // The shared history list is created once and kept across album pages.
                if (NewsPicsDetailViewController.ViewHistory == null)
                {
                    NewsPicsDetailViewController.ViewHistory = new List<string>();
                }
                // The picture page gets eight hidden 10-point image views and an empty timer list
                // ready at start.
                var imvGolds = Enumerable.Range(0, 8).Select(i => new UIImageView(new CGRect(0, 0, 10, 10)) { Hidden = true }).ToList();
                NavigationController.PushViewController(new NewsPicsDetailViewController
                {
                    NewsId = article.id,
                    strArticle = json,
                    imvGolds = imvGolds,
                    myTimer = new List<NSTimer>()
                }, true);
            }
            else
            {
                NavigationController.PushViewController(new NewsWebViewController { strArticle = json }, true);
            }
        }
    }

    /// <summary>
    /// The home's article table: its pulls go to the home.
    /// </summary>
    [Register("NewsPullTableView")]
    public class NewsPullTableView : YPPullTableView
    {
        /// <summary>
        /// Set in ArticleCatViewController.ViewDidLoad; the pull handlers use it without a check.
        /// </summary>
        public ArticleCatViewController Owner;

        public override void PullTableViewDidTriggerRefresh()
        {
            // The spinner is set before LoadNews, so the reset at the end of LoadNews turns it off
            // even when the load is skipped.
            PullTableIsRefreshing = true;
            Owner.LoadNews(true);
        }

        public override void PullTableViewDidTriggerLoadMore()
        {
            PullTableIsLoadingMore = true;
            Owner.LoadNews(false);
        }
    }

    /// <summary>
    /// Rows of the current category: its ads (one row) over its articles.
    /// </summary>
    class NewsSource : PullTableViewSource
    {
        readonly ArticleCatViewController owner;

        public NewsSource(ArticleCatViewController owner, YPPullTableView table) : base(table)
        {
            this.owner = owner;
        }

        NewsCat Cat
        {
            get { return owner.current; }
        }

        int AdRows
        {
            // All ads share one row, so this is 1 or 0.
            get { return Cat != null && Cat.AdData != null && Cat.AdData.Count > 0 ? 1 : 0; }
        }

        article_list_resp Article(NSIndexPath indexPath)
        {
            // With ads, row 0 is the ad row, so row 3 shows NewsData[2]; without ads, row 3 shows
            // NewsData[3].
            return Cat.NewsData[(int)indexPath.Row - AdRows];
        }

        public override nint RowsInSection(UITableView tableview, nint section)
        {
            // Rows are the ad row plus the articles; for example, ten articles with ads give 11,
            // and no article list gives zero rows even when ads exist.
            return Cat == null || Cat.NewsData == null ? 0 : AdRows + Cat.NewsData.Count;
        }

        public override nfloat GetHeightForRow(UITableView tableView, NSIndexPath indexPath)
        {
            if (indexPath.Row < AdRows)
            {
                return 160;
            }
            return Article(indexPath).content_type == "2" ? 120 : 80;
        }

        public override UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath)
        {
            if (indexPath.Row < AdRows)
            {
                var adCell = (NewsMainRollAdTableViewCell)tableView.DequeueReusableCell(NewsMainRollAdTableViewCell.Key);
                var width = tableView.Frame.Width;
                // Ads sit side by side, each a table width wide; for example, 3 ads on a 320-point
                // table give a 960-point content width.
                for (int i = 0; i < Cat.AdData.Count; i++)
                {
                    var image = new UIImageView(new CGRect(i * width, 0, width, 130));
                    image.SetImage(new NSUrl(Cat.AdData[i].src));
                    adCell.SvMainRollAd.AddSubview(image);
                }
                adCell.SvMainRollAd.ContentSize = new CGSize(Cat.AdData.Count * width, 130);
                adCell.LNewsTitle.Text = Cat.AdData[0].text;
                return adCell;
            }
            var article = Article(indexPath);
            if (article.content_type == "2")
            {
                var picsCell = (NewsPicsTablViewCell)tableView.DequeueReusableCell(NewsPicsTablViewCell.Key);
                picsCell.LTitle.Text = article.title;
                foreach (var image in new[] { picsCell.ImvTitle1, picsCell.ImvTitle2, picsCell.ImvTitle3 })
                {
                    // All three pictures load the same img_url.
                    image.SetImage(new NSUrl(article.img_url));
                }
                return picsCell;
            }
            var cell = (NewsTableViewCell)tableView.DequeueReusableCell(NewsTableViewCell.Key);
            cell.LTitle.Text = article.title;
            cell.LZhaiYao.Text = article.zhaiyao;
            cell.ImvTitle.SetImage(new NSUrl(article.img_url));
            return cell;
        }

        public override void RowSelected(UITableView tableView, NSIndexPath indexPath)
        {
            // Taps on the ad row open nothing.
            if (indexPath.Row >= AdRows)
            {
                owner.OpenArticle(Article(indexPath));
            }
        }
    }
}
