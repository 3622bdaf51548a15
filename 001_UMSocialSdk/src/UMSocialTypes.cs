// Binding types the other files name: per-platform share data, URL resource, data delegate, completion block and enums.
[assembly: ObjCRuntime.LinkWith("NativeShare")]

namespace UMSocialSdk
{
	using System;

	using Foundation;
	using ObjCRuntime;

	public enum UMSocialWXMessageType { None, Text, Image, App, Web, Music, Video, Other }

	public enum UMSocialUrlResourceType { Default, Image, Video, Music, Web, Wxapp }

	public enum UMSResponseCode { Success = 200, Baned = 505, Faild = 510, EmptyContent = 5007, NetworkError = 5050, Cancel = 5052, NotLogin = 5053 }

	public enum UMSResponse { AddComment, AddLike, GetCommentList, GetSocialData, GetAccount, GetSnsInfo, GetSnsFriends, ShareToSNS, ShareToMutilSNS, Binding, UnBinding, Oauth, IsTokenValid, AddFollow }

	public enum UMSViewControllerType { CommentList, CommentEdit, Share, ShareEdit, Oauth, Login, Setting, Friends, ActionSheet }

	/// <summary>
	/// Completion block of the data service; the native side calls it once with the request's outcome.
	/// </summary>
	public delegate void UMSocialDataServiceCompletion(UMSocialResponseEntity response);

	static class Trampolines
	{
		/// <summary>
		/// Wraps a block handed over by the native side so managed code can call it as a
		/// UMSocialDataServiceCompletion.
		/// </summary>
		internal sealed class NIDUMSocialDataServiceCompletion
		{
			readonly Delegate block;
			NIDUMSocialDataServiceCompletion(Delegate block) { this.block = block; }
			void Invoke(UMSocialResponseEntity response) { Messaging.CallBlock(block, response); }
			internal static UMSocialDataServiceCompletion Create(Delegate block) { return block == null ? null : new NIDUMSocialDataServiceCompletion(block).Invoke; }
		}
	}

	/// <summary>
	/// Names a web resource (page, image, music, video) to share alongside the text.
	/// </summary>
	[Register("UMSocialUrlResource", true)]
	public class UMSocialUrlResource : NSObject {
		[Export("init")]
		public UMSocialUrlResource() { Messaging.Send(this, "init"); }

		[Export("initWithSnsResourceType:url:")]
		public UMSocialUrlResource(UMSocialUrlResourceType type, string url) { Messaging.Send(this, "initWithSnsResourceType:url:", type, url); }

		public virtual UMSocialUrlResourceType ResourceType { [Export("setResourceType:", ArgumentSemantic.Assign)] set { Messaging.Send(this, "setResourceType:", value); } }

		public virtual string Url { [Export("setUrl:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setUrl:", value); } }
	}

	/// <summary>
	/// Common part of the per-platform share data: text, image and URL resource for that platform only.
	/// </summary>
	[Register("UMSocialSnsData", true)]
	public class UMSocialSnsData : NSObject {
		public virtual string ShareText { [Export("setShareText:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setShareText:", value); } }

		public virtual NSObject ShareImage { [Export("setShareImage:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setShareImage:", value); } }

		public virtual UMSocialUrlResource UrlResource { [Export("setUrlResource:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setUrlResource:", value); } }
	}

	/// <summary>
	/// Share data with a title and a link, as the chat and QQ platforms show them.
	/// </summary>
	[Register("UMSocialLinkData", true)]
	public class UMSocialLinkData : UMSocialSnsData {
		public virtual string Title { [Export("setTitle:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setTitle:", value); } }

		public virtual string Url { [Export("setUrl:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setUrl:", value); } }
	}

	[Register("UMSocialWechatSessionData", true)]
	public class UMSocialWechatSessionData : UMSocialLinkData {
		public virtual UMSocialWXMessageType WxMessageType { [Export("setWxMessageType:", ArgumentSemantic.Assign)] set { Messaging.Send(this, "setWxMessageType:", value); } }
	}

	[Register("UMSocialWechatTimelineData", true)]
	public class UMSocialWechatTimelineData : UMSocialWechatSessionData { }

	[Register("UMSocialWechatFavorite", true)]
	public class UMSocialWechatFavorite : UMSocialWechatSessionData { }

	[Register("UMSocialQQData", true)]
	public class UMSocialQQData : UMSocialLinkData { }

	[Register("UMSocialQzoneData", true)]
	public class UMSocialQzoneData : UMSocialLinkData { }

	[Register("UMSocialLWSessionData", true)]
	public class UMSocialLWSessionData : UMSocialLinkData { }

	[Register("UMSocialLWTimelineData", true)]
	public class UMSocialLWTimelineData : UMSocialLinkData { }

	[Register("UMSocialYXSessionData", true)]
	public class UMSocialYXSessionData : UMSocialLinkData { }

	[Register("UMSocialYXTimelineData", true)]
	public class UMSocialYXTimelineData : UMSocialLinkData { }

	/// <summary>
	/// Title is the mail subject.
	/// </summary>
	[Register("UMSocialEmailData", true)]
	public class UMSocialEmailData : UMSocialSnsData {
		public virtual string Title { [Export("setTitle:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setTitle:", value); } }
	}

	[Register("UMSocialSmsData", true)]
	public class UMSocialSmsData : UMSocialSnsData { }

	[Register("UMSocialSinaData", true)]
	public class UMSocialSinaData : UMSocialSnsData { }

	[Register("UMSocialTencentData", true)]
	public class UMSocialTencentData : UMSocialSnsData { }

	[Register("UMSocialDoubanData", true)]
	public class UMSocialDoubanData : UMSocialSnsData { }

	[Register("UMSocialRenrenData", true)]
	public class UMSocialRenrenData : UMSocialSnsData { }

	[Register("UMSocialFacebookData", true)]
	public class UMSocialFacebookData : UMSocialSnsData { }

	[Register("UMSocialTwitterData", true)]
	public class UMSocialTwitterData : UMSocialSnsData { }

	[Register("UMSocialInstagramData", true)]
	public class UMSocialInstagramData : UMSocialSnsData { }

	/// <summary>
	/// Model and Protocol, so subclasses override only the callback they need.
	/// </summary>
	[Model, Protocol]
	[Register("UMSocialDataDelegate", false)]
	public class UMSocialDataDelegate : NSObject, IUMSocialDataDelegate {
		[Export("didFinishGetUMSocialDataResponse:")]
		public virtual void DidFinishGetUMSocialDataResponse(UMSocialResponseEntity response) {
		}
	}

	/// <summary>
	/// Managed view of the chat app's callback protocol, which WXApiDelegate implements.
	/// </summary>
	interface IWXApiDelegate
	{
		[Export("onReq:")]
		void OnReq(BaseReq req);

		[Export("onResp:")]
		void OnResp(BaseResp resp);
	}
}
