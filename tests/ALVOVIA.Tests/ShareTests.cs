/*
 * Tests sharing in two ways: by driving the running app, and by using the binding classes
 * directly. In the app, an article's share button shares straight to the SDK, while a picture
 * album's bar button presents a share view. Used directly, values set on managed objects must show
 * up on their native peers, and a post must answer through its completion callback. Post and Score
 * query the in-process test server, so the first test relies on TestPhone.Start having started it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using Foundation;
using Newtonsoft.Json.Linq;
using ObjCRuntime;
using UIKit;
using UMSocialSdk;
using Xunit;

namespace ALVOVIA.Tests
{
	public class ShareTests
	{
		/// <summary>
		/// Blocks on both the request and the body read, then returns only the reply's "data"
		/// member.
		/// </summary>
		static JToken Post(string name, string json)
		{
			using (var c = new HttpClient())
				return JObject.Parse(c.PostAsync("http://127.0.0.1:" + TestPhone.Port + "/" + name, new StringContent(json, Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result)["data"];
		}

		/// <summary>
		/// Uses the same account as TestPhone.Login's default, so the score read is the logged-in
		/// user's.
		/// </summary>
		static int Score() { return (int)Post("score_info", "{\"account\":\"13800000000\"}")["remain_score"]; }

		[Fact]
		public void ArticleAndAlbumPagesShareThroughTheSdk()
		{
			TestPhone.Start();
			TestPhone.Login();
			// Pops the login screen pushed by Login, back to the news home.
			TestPhone.Do("back");
			var article = Post("article_list", "{\"cat_id\":\"1\"}")[0];
			TestPhone.Do("wait 1000", "tap " + article["title"], "wait 500");
			Assert.IsType<NewsWebViewController>(Phone.Top);
			// Read after opening the article, so the +15 checked below counts only the share.
			var before = Score();

			var shown = TestPhone.Do("tap vShare", "wait 500");
			// The shared line joins the article's own share fields and goes to the two WeChat
			// targets only.
			Assert.Contains("[share] " + article["share_title"] + " " + article["share_summary"] + " " + article["share_url"] + " -> wxsession, wxtimeline", shown);
			Assert.Contains("[toast] 分享成功", shown);
			Assert.Equal(before + 15, Score());
			Assert.Equal(ApiGlobal.UMengAppKey, NativeShare.UMSocialData.AppKey);
			Assert.Equal(ApiGlobal.WxAppid, NativeShare.UMSocialWechatHandler.AppId);

			// Unlike the article, the album's bar button presents a share view offering six
			// targets, which is dismissed after sharing.
			shown = TestPhone.Do("back", "tap 图片", "wait 500", "tap 雪后古镇", "wait 1000", "bar", "wait 500");
			Assert.Contains("[present] UMShareViewController", shown);
			Assert.Contains(shown, l => l.StartsWith("[share] 雪后古镇http://") && l.Contains("id=24") && l.EndsWith(" -> wxsession, wxtimeline, tencent, sina, email, sms"));
			Assert.Contains("[dismiss] UMShareViewController", shown);
			Assert.IsType<NewsPicsDetailViewController>(Phone.Top);
		}

		static UMSocialDataService Service(string title, out UMSocialData data)
		{
			// A fresh Guid keeps each data object distinct, and the URL is derived from the title.
			data = new UMSocialData { Identifier = Guid.NewGuid().ToString(), Title = title, UrlResource = new UMSocialUrlResource(UMSocialUrlResourceType.Web, "http://example.com/" + title + ".htm") };
			return new UMSocialDataService { SocialData = data };
		}

		/// <summary>
		/// Works only if the completion runs before call returns; otherwise got stays null and the
		/// assert fails.
		/// </summary>
		static NativeObject Answer(Action<UMSocialDataServiceCompletion> call)
		{
			UMSocialResponseEntity got = null;
			call(r => got = r);
			Assert.NotNull(got);
			return Messaging.Peer(got);
		}

		static object Data(NativeObject entity, string key) { return ((IDictionary<string, object>)entity.Get("data"))[key]; }

		[Fact]
		public void BindingForwardsToTheNativeSdkWhichKeepsValuesAndAnswers()
		{
			UMSocialData data;
			var service = Service("雪后古镇", out data);
			var msg = new WXMediaMessage { Title = "雪后古镇", MediaObject = new WXWebpageObject { WebpageUrl = "http://example.com/24.htm" } };
			var req = new SendMessageToWXReq { Message = msg, Scene = 1 };
			var cards = new AddCardToWXCardPackageReq { CardAry = new NSObject[] { new WXCardItem { CardId = "c1" }, new WXCardItem { CardId = "c2" } } };

			// Each check reads through the native peer, proving the managed setters forwarded
			// their values.
			Assert.Equal("http://example.com/雪后古镇.htm", ((NativeObject)Messaging.Peer(data).Get("urlResource")).Get("url"));
			Assert.Same(Messaging.Peer(msg), Messaging.Peer(req).Get("message"));
			Assert.Equal(1, Messaging.Peer(req).Get("scene"));
			Assert.Equal("http://example.com/24.htm", ((NativeObject)Messaging.Peer(msg).Get("mediaObject")).Get("webpageUrl"));
			Assert.Equal(new object[] { "c1", "c2" }, ((object[])Messaging.Peer(cards).Get("cardAry")).Select(c => ((NativeObject)c).Get("cardId")));

			var e = Answer(c => service.PostSNSWithTypes(new NSObject[] { new NSString("wxsession"), new NSString("sina") }, "古镇的雪景", null, null, null, c));
			Assert.Contains("[share] 雪后古镇: 古镇的雪景 http://example.com/雪后古镇.htm -> wxsession, sina", PhoneLog.Lines);
			Assert.Equal(200, e.Get("responseCode"));
			Assert.Equal((int)UMSResponse.ShareToMutilSNS, Convert.ToInt32(e.Get("responseType")));
			// The response data keys the posted text by platform, here "sina".
			Assert.Equal("古镇的雪景", Data(e, "sina"));
			var native = Messaging.Peer(data);
			// Disposing the managed wrapper must clear the native peer's link back to it.
			data.Dispose();
			Assert.Null(native.Managed);
		}
	}
}
