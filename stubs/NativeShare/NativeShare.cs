// Stand-in for the native social-share SDK and the chat app's SDK: the native classes the binding's selectors reach.
using System;
using System.Collections.Generic;
using System.Linq;
using Foundation;
using ObjCRuntime;

namespace NativeShare
{
	/// <summary>
	/// Stands in for the UMeng social SDK classes by keeping values in NativeObject entries and
	/// answering calls at once: share calls print their content and tell the delegate they
	/// finished, and data-service requests are answered from in-memory state instead of UMeng's
	/// servers.
	/// </summary>
	enum ResponseType { AddComment, AddLike, GetCommentList, GetSocialData, GetAccount, GetSnsInfo, GetSnsFriends, ShareToSNS, ShareToMutilSNS, Binding, UnBinding, Oauth, IsTokenValid, AddFollow }

	enum ViewControllerType { CommentList, CommentEdit, Share, ShareEdit, Oauth, Login, Setting, Friends, ActionSheet }

	static class ResponseCode { public const int Success = 200, NotLogin = 5053; }

	/// <summary>Plain value objects: their setters (setX:) only keep what they are given.</summary>
	[NativeClass("UMSocialExtConfig", "UMSocialResponseEntity", "UMSocialSnsData", "UMSocialLinkData",
		"UMSocialWechatSessionData", "UMSocialWechatTimelineData", "UMSocialWechatFavorite", "UMSocialQQData", "UMSocialQzoneData",
		"UMSocialLWSessionData", "UMSocialLWTimelineData", "UMSocialYXSessionData", "UMSocialYXTimelineData", "UMSocialEmailData",
		"UMSocialSmsData", "UMSocialSinaData", "UMSocialTencentData", "UMSocialDoubanData", "UMSocialRenrenData",
		"UMSocialFacebookData", "UMSocialTwitterData", "UMSocialInstagramData",
		"WXApi", "BaseReq", "BaseResp", "PayReq", "PayResp", "SendAuthReq", "SendAuthResp", "SendMessageToWXReq", "SendMessageToWXResp",
		"GetMessageFromWXReq", "GetMessageFromWXResp", "ShowMessageFromWXReq", "ShowMessageFromWXResp", "LaunchFromWXReq",
		"JumpToBizProfileReq", "JumpToBizWebviewReq", "WXCardItem", "AddCardToWXCardPackageReq", "AddCardToWXCardPackageResp",
		"WXMediaMessage", "WXImageObject", "WXMusicObject", "WXVideoObject", "WXWebpageObject", "WXAppExtendObject",
		"WXEmoticonObject", "WXFileObject")]
	public class ValueObject : NativeObject { }

	[NativeClass("UMSocialUrlResource")]
	public class UMSocialUrlResource : NativeObject
	{
		public NativeObject initWithSnsResourceType(int type, string url) { Values["resourceType"] = type; Values["url"] = url; return this; }
	}

	/// <summary>Share content; the newest instance stands for the SDK's default data that the share screens use.</summary>
	[NativeClass("UMSocialData")]
	public class UMSocialData : NativeObject
	{
		public static string AppKey;
		public static bool Log;
		public static UMSocialData DefaultData;

		public UMSocialData() { DefaultData = this; }
		public static void setAppKey(string key) { AppKey = key; }
		public static void openLog(bool on) { Log = on; }
	}

	[NativeClass("UMSocialWechatHandler")]
	public class UMSocialWechatHandler : NativeObject
	{
		public static string AppId, AppSecret, Url;
		public static void setWXAppId(string appId, string appSecret, string url) { AppId = appId; AppSecret = appSecret; Url = url; }
	}

	[NativeClass("UMSocialSnsService")]
	public class UMSocialSnsService : NativeObject
	{
		public static void applicationDidBecomeActive() { }

		/// <summary>
		/// Unlike the SDK, no share screen is shown: the share is printed and success is reported
		/// to the delegate before this returns.
		/// </summary>
		public static void presentSnsController(object controller, string appKey, string shareText, object shareImage, object[] snsNames, object del)
		{
			Share(UMSocialData.DefaultData, appKey, shareText, shareImage, null, snsNames, del, ViewControllerType.Share);
		}

		public static void presentSnsIconSheetView(object controller, string appKey, string shareText, object shareImage, object[] snsNames, object del)
		{
			Share(UMSocialData.DefaultData, appKey, shareText, shareImage, null, snsNames, del, ViewControllerType.ActionSheet);
		}

		/// <summary>Prints what is shared (title, text, link, image; missing parts from the social data) and to which
		/// platforms, then tells the UI delegate the share finished.</summary>
		internal static Dictionary<string, object> Share(NativeObject data, string appKey, string text, object image, NativeObject urlResource, object[] snsNames, object del, ViewControllerType from)
		{
			if (appKey != null) UMSocialData.AppKey = appKey;
			text = text ?? data?.Get("shareText") as string;
			image = image ?? data?.Get("shareImage");
			var title = data?.Get("title") as string ?? (data?.Get("extConfig") as NativeObject)?.Get("title") as string;
			var url = (urlResource ?? data?.Get("urlResource") as NativeObject)?.Get("url") as string;
			var names = (snsNames ?? new object[0]).Select(n => n?.ToString()).ToList();
			PhoneLog.Print("[share] " + (title != null ? title + ": " : "") + text + (url != null ? " " + url : "") + (image != null ? " [" + (System.IO.Path.GetFileName((image as UIKit.UIImage)?.Name) ?? "image") + "]" : "") + " -> " + string.Join(", ", names));
			var shared = names.ToDictionary(n => n, n => (object)text);
			var entity = UMSocialDataService.Entity(names.Count == 1 ? ResponseType.ShareToSNS : ResponseType.ShareToMutilSNS, ResponseCode.Success, shared);
			entity.Values["viewControllerType"] = from;
			Messaging.Send(del, "didFinishGetUMSocialDataInViewController:", entity);
			return shared;
		}
	}

	[NativeClass("UMSocialControllerService")]
	public class UMSocialControllerService : NativeObject
	{
		public void setShareText(string shareText, object shareImage, object socialUIDelegate)
		{
			Values["socialUIDelegate"] = socialUIDelegate;
			var data = Get("socialData") as NativeObject ?? this;
			data.Values["shareText"] = shareText;
			data.Values["shareImage"] = shareImage;
		}
	}

	[NativeClass("UMSocialIconActionSheet")]
	public class UMSocialIconActionSheet : NativeObject
	{
		/// <summary>
		/// Prints instead of showing the icon sheet in the view as the SDK does.
		/// </summary>
		public void showInView(object view) { PhoneLog.Print("[present] UMSocialIconActionSheet"); }
		public void dismiss() { PhoneLog.Print("[dismiss] UMSocialIconActionSheet"); }
	}

	/// <summary>Answers each request through its completion block (or the one set with setCompletion:) and the data
	/// delegate, with a response entity built from the request. Comments, likes, shares and bound accounts are kept
	/// per social data identifier.</summary>
	[NativeClass("UMSocialDataService")]
	public class UMSocialDataService : NativeObject
	{
		class State { public List<Dictionary<string, object>> Comments = new List<Dictionary<string, object>>(); public bool Liked; public int Shares; public HashSet<string> Bound = new HashSet<string>(); }
		/// <summary>
		/// Kept in memory for the process only and never sent to a server, unlike the SDK, whose
		/// requests go to UMeng's service.
		/// </summary>
		static readonly Dictionary<string, State> states = new Dictionary<string, State>();

		State St()
		{
			var id = (Get("socialData") as NativeObject)?.Get("identifier") as string ?? "";
			State s;
			if (!states.TryGetValue(id, out s)) states[id] = s = new State();
			return s;
		}

		internal static NativeObject Entity(ResponseType type, int code, Dictionary<string, object> data)
		{
			var e = Messaging.Alloc("UMSocialResponseEntity");
			e.Values["responseType"] = type;
			e.Values["responseCode"] = code;
			e.Values["data"] = data;
			return e;
		}

		void Answer(Delegate completion, ResponseType type, int code, params object[] keysAndValues)
		{
			var data = new Dictionary<string, object>();
			for (int i = 0; i + 1 < keysAndValues.Length; i += 2) data[(string)keysAndValues[i]] = keysAndValues[i + 1];
			var e = Entity(type, code, data);
			Messaging.CallBlock(completion ?? Get("completion") as Delegate, e);
			Messaging.Send(Get("UMSocialDelegate"), "didFinishGetUMSocialDataResponse:", e);
		}

		int Bound(string platform) { return St().Bound.Contains(platform) ? ResponseCode.Success : ResponseCode.NotLogin; }

		public void postAddLikeOrCancelWithCompletion(Delegate c) { var s = St(); s.Liked = !s.Liked; Answer(c, ResponseType.AddLike, ResponseCode.Success, "isLike", s.Liked); }
		public void postCommentWithContent(string content, Delegate c) { postCommentWithContent(content, null, null, null, null, c); }
		public void postCommentWithContent(string content, object image, string templateText, object location, object shareToSNS, Delegate c)
		{
			var comment = new Dictionary<string, object> { ["content"] = content, ["image"] = image, ["templateText"] = templateText, ["location"] = location, ["time"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() };
			St().Comments.Add(comment);
			Answer(c, ResponseType.AddComment, ResponseCode.Success, "comment", comment, "shareToSNS", shareToSNS);
		}
		public void postSNSWithTypes(object[] types, string content, object image, object location, NativeObject urlResource, Delegate c) { postSNSWithTypes(types, content, image, location, urlResource, null, c); }
		public void postSNSWithTypes(object[] types, string content, object image, object location, NativeObject urlResource, object presentedController, Delegate c)
		{
			var shared = UMSocialSnsService.Share(Get("socialData") as NativeObject ?? UMSocialData.DefaultData, null, content, image, urlResource, types, null, ViewControllerType.Share);
			St().Shares++;
			Answer(c, (types?.Length ?? 0) == 1 ? ResponseType.ShareToSNS : ResponseType.ShareToMutilSNS, ResponseCode.Success, shared.SelectMany(p => new[] { p.Key, p.Value }).ToArray());
		}
		public void requestAddFollow(string platform, object[] usids, Delegate c) { Answer(c, ResponseType.AddFollow, Bound(platform), "platform", platform, "usids", usids); }
		/// <summary>
		/// Binds at once without contacting any service, so later calls for this platform answer
		/// Success instead of NotLogin.
		/// </summary>
		public void requestBindToSnsWithType(string platform, Delegate c) { St().Bound.Add(platform); Answer(c, ResponseType.Binding, ResponseCode.Success, "platform", platform); }
		public void requestCommentList(long lastCommentTime, Delegate c)
		{
			var list = St().Comments.Where(x => lastCommentTime <= 0 || (long)x["time"] < lastCommentTime).Reverse().ToList();
			Answer(c, ResponseType.GetCommentList, ResponseCode.Success, "comments", list);
		}
		public void requestIsTokenValid(object[] sns, Delegate c) { Answer(c, ResponseType.IsTokenValid, ResponseCode.Success, (sns ?? new object[0]).SelectMany(p => new object[] { p.ToString(), St().Bound.Contains(p.ToString()) }).ToArray()); }
		public void requestSnsFriends(string platform, Delegate c) { Answer(c, ResponseType.GetSnsFriends, Bound(platform), "platform", platform, "friends", new List<object>()); }
		public void requestSnsInformation(string platform, Delegate c) { Answer(c, ResponseType.GetSnsInfo, Bound(platform), "platform", platform); }
		public void requestSocialAccountWithCompletion(Delegate c) { Answer(c, ResponseType.GetAccount, ResponseCode.Success, "accounts", St().Bound.ToList()); }
		public void requestSocialDataWithCompletion(Delegate c) { var s = St(); Answer(c, ResponseType.GetSocialData, ResponseCode.Success, "comments", s.Comments.Count, "likes", s.Liked ? 1 : 0, "shares", s.Shares); }
		public void requestUnBindToSnsWithCompletion(Delegate c) { St().Bound.Clear(); Answer(c, ResponseType.UnBinding, ResponseCode.Success); }
		public void requestUnOauthWithType(string platform, Delegate c) { St().Bound.Remove(platform); Answer(c, ResponseType.Oauth, ResponseCode.Success, "platform", platform); }
	}
}
