/*
 * Exposes native social-sharing classes to C# as thin bindings. Each registered class maps
 * write-only properties and methods onto native selectors, and each body forwards its arguments
 * unchanged to Messaging.Send, or to Messaging.SendClass for class-level calls that need no
 * instance. A caller fills a UMSocialData with text, images and an optional UMSocialExtConfig,
 * then hands it to UMSocialDataService or UMSocialControllerService; results come back as
 * UMSocialResponseEntity through completion delegates or the delegate types. None of these classes
 * declares a field, so every value lives in the native object and none can be read back through
 * these wrappers. The Retain, Copy and Assign semantics on each setter decide which side owns a
 * passed object.
 */
namespace UMSocialSdk
{
	using System;

	using CoreGraphics;
	using Foundation;
	using UIKit;
	using ObjCRuntime;

	/// <summary>
	/// Collects per-platform payloads for one share. Each platform setter hands its data object to
	/// the native config with Retain semantics, so the native side holds its own reference once the
	/// setter returns. WxMessageType is the one enum setting and uses Assign, so it is passed by
	/// value.
	/// </summary>
	[Foundation.RegisterAttribute("UMSocialExtConfig", true)]
	public class UMSocialExtConfig : Foundation.NSObject {
		public virtual UMSocialDoubanData DoubanData { [Export("setDoubanData:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setDoubanData:", value); } }

		public virtual UMSocialEmailData EmailData { [Export("setEmailData:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setEmailData:", value); } }

		public virtual UMSocialFacebookData FacebookData { [Export("setFacebookData:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setFacebookData:", value); } }

		public virtual UMSocialInstagramData InstagramData { [Export("setInstagramData:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setInstagramData:", value); } }

		public virtual UMSocialLWSessionData LwsessionData { [Export("setLwsessionData:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setLwsessionData:", value); } }

		public virtual UMSocialLWTimelineData LwtimelineData { [Export("setLwtimelineData:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setLwtimelineData:", value); } }

		public virtual UMSocialQQData QqData { [Export("setQqData:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setQqData:", value); } }

		public virtual UMSocialQzoneData QzoneData { [Export("setQzoneData:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setQzoneData:", value); } }

		public virtual UMSocialRenrenData RenrenData { [Export("setRenrenData:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setRenrenData:", value); } }

		public virtual UMSocialSinaData SinaData { [Export("setSinaData:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setSinaData:", value); } }

		public virtual UMSocialSmsData SmsData { [Export("setSmsData:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setSmsData:", value); } }

		/// <summary>
		/// Accepts a whole dictionary in one call, alongside the typed per-platform setters above.
		/// Its keys and values are passed through unchecked.
		/// </summary>
		public virtual NSDictionary SnsDataDictionary { [Export("setSnsDataDictionary:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setSnsDataDictionary:", value); } }

		public virtual UMSocialTencentData TencentData { [Export("setTencentData:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setTencentData:", value); } }

		/// <summary>
		/// The Export carries no ArgumentSemantic, so the binding states no ownership rule for this
		/// string.
		/// </summary>
		public virtual string Title { [Export("setTitle:")] set { Messaging.Send(this, "setTitle:", value); } }

		public virtual UMSocialTwitterData TwitterData { [Export("setTwitterData:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setTwitterData:", value); } }

		public virtual UMSocialWechatFavorite WechatFavoriteData { [Export("setWechatFavoriteData:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setWechatFavoriteData:", value); } }

		public virtual UMSocialWechatSessionData WechatSessionData { [Export("setWechatSessionData:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setWechatSessionData:", value); } }

		public virtual UMSocialWechatTimelineData WechatTimelineData { [Export("setWechatTimelineData:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setWechatTimelineData:", value); } }

		/// <summary>
		/// Typed as NSObject, so any native object is accepted here; no type check happens on the
		/// C# side.
		/// </summary>
		public virtual NSObject WxMediaObject { [Export("setWxMediaObject:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setWxMediaObject:", value); } }

		public virtual UMSocialWXMessageType WxMessageType { [Export("setWxMessageType:", ArgumentSemantic.Assign)] set { Messaging.Send(this, "setWxMessageType:", value); } }

		public virtual UMSocialYXSessionData YxsessionData { [Export("setYxsessionData:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setYxsessionData:", value); } }

		public virtual UMSocialYXTimelineData YxtimelineData { [Export("setYxtimelineData:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setYxtimelineData:", value); } }

		/// <summary>
		/// Dispose hands on to the base object, which releases the native object.
		/// </summary>
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
		}

	}

	/// <summary>
	/// Describes one piece of content to share or comment on. OpenLog and AppKey address the native
	/// class itself through SendClass, so they can be called before any instance exists. The
	/// instance setters go to the specific native object.
	/// </summary>
	[Foundation.RegisterAttribute("UMSocialData", true)]
	public class UMSocialData : Foundation.NSObject {
		[Export("openLog:")]
		public static void OpenLog(bool openLog) {
			// The bool is forwarded as-is, with no other setup or state on the C# side.
			Messaging.SendClass("UMSocialData", "openLog:", openLog);
		}

		/// <summary>
		/// Static and write-only. The key is sent to the class rather than to an instance and is
		/// not stored in C#.
		/// </summary>
		public static string AppKey { [Export("setAppKey:")] set { Messaging.SendClass("UMSocialData", "setAppKey:", value); } }

		public virtual UIImage CommentImage { [Export("setCommentImage:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setCommentImage:", value); } }

		public virtual string CommentText { [Export("setCommentText:")] set { Messaging.Send(this, "setCommentText:", value); } }

		public virtual UMSocialExtConfig ExtConfig { [Export("setExtConfig:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setExtConfig:", value); } }

		public virtual string Identifier { [Export("setIdentifier:")] set { Messaging.Send(this, "setIdentifier:", value); } }

		/// <summary>
		/// Typed as NSObject rather than UIImage, unlike CommentImage, so any native object passes
		/// through unchecked.
		/// </summary>
		public virtual NSObject ShareImage { [Export("setShareImage:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setShareImage:", value); } }

		public virtual string ShareText { [Export("setShareText:")] set { Messaging.Send(this, "setShareText:", value); } }

		public virtual string Title { [Export("setTitle:")] set { Messaging.Send(this, "setTitle:", value); } }

		/// <summary>
		/// Retained by the native object, so the resource stays alive there after the C# reference
		/// is dropped.
		/// </summary>
		public virtual UMSocialUrlResource UrlResource { [Export("setUrlResource:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setUrlResource:", value); } }

		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// Result record handed to the delegate callbacks below. From C# its members are write-only
	/// here, so this class offers no way to read a response's data, error, message or codes back.
	/// </summary>
	[Foundation.RegisterAttribute("UMSocialResponseEntity", true)]
	public class UMSocialResponseEntity : Foundation.NSObject {
		public virtual NSDictionary Data { [Export("setData:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setData:", value); } }

		public virtual NSError Error { [Export("setError:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setError:", value); } }

		public virtual string Message { [Export("setMessage:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setMessage:", value); } }

		/// <summary>
		/// The enum values here use Assign and are passed by value; no ownership is involved.
		/// </summary>
		public virtual UMSResponseCode ResponseCode { [Export("setResponseCode:", ArgumentSemantic.Assign)] set { Messaging.Send(this, "setResponseCode:", value); } }

		public virtual UMSResponse ResponseType { [Export("setResponseType:", ArgumentSemantic.Assign)] set { Messaging.Send(this, "setResponseType:", value); } }

		public virtual UMSViewControllerType ViewControllerType { [Export("setViewControllerType:", ArgumentSemantic.Assign)] set { Messaging.Send(this, "setViewControllerType:", value); } }

		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
		}

	}

	/// <summary>
	/// Mirrors a native protocol with one callback. The Export name must match the selector
	/// exactly, or the native side will not find the method.
	/// </summary>
	interface IUMSocialDataDelegate
	{
		[Export("didFinishGetUMSocialDataResponse:")]
		void DidFinishGetUMSocialDataResponse (UMSocialResponseEntity response);

	}

	/// <summary>
	/// Wraps a native object that already implements the protocol and is identified by its handle.
	/// Calling the method sends the same selector back to that native object, so C# code can invoke
	/// the native delegate directly.
	/// </summary>
	internal sealed class UMSocialDataDelegateWrapper : BaseWrapper, IUMSocialDataDelegate
	{
		public UMSocialDataDelegateWrapper (IntPtr handle) : base (handle)
		{
		}

		[Export("didFinishGetUMSocialDataResponse:")]
		public void DidFinishGetUMSocialDataResponse (UMSocialResponseEntity response) {
			Messaging.Send(this, "didFinishGetUMSocialDataResponse:", response);
		}
	}
	/// <summary>
	/// Runs requests against the social service for the UMSocialData set on it. Each request method
	/// takes a UMSocialDataServiceCompletion that BlockProxy converts to a native block through the
	/// named trampoline. The methods return nothing, so any result reaches the caller only through
	/// that completion.
	/// </summary>
	[Foundation.RegisterAttribute("UMSocialDataService", true)]
	public class UMSocialDataService : Foundation.NSObject {
		[Export("postAddLikeOrCancelWithCompletion:")]
		public virtual void PostAddLikeOrCancelWithCompletion([BlockProxy(typeof(Trampolines.NIDUMSocialDataServiceCompletion))] UMSocialDataServiceCompletion completion) {
			Messaging.Send(this, "postAddLikeOrCancelWithCompletion:", completion);
		}

		[Export("postCommentWithContent:completion:")]
		public virtual void PostCommentWithContent(string content, [BlockProxy(typeof(Trampolines.NIDUMSocialDataServiceCompletion))] UMSocialDataServiceCompletion completion) {
			Messaging.Send(this, "postCommentWithContent:completion:", content, completion);
		}

		/// <summary>
		/// The longer overload adds an image, template text, a location and a dictionary. Its
		/// selector names that last argument shareToSNSWithUsid, and the binding passes it
		/// unchanged.
		/// </summary>
		[Export("postCommentWithContent:image:templateText:location:shareToSNSWithUsid:completion:")]
		public virtual void PostCommentWithContent(string content, UIImage image, string templateText, CoreLocation.CLLocation location, NSDictionary shareToSNS, [BlockProxy(typeof(Trampolines.NIDUMSocialDataServiceCompletion))] UMSocialDataServiceCompletion completion) {
			Messaging.Send(this, "postCommentWithContent:image:templateText:location:shareToSNSWithUsid:completion:", content, image, templateText, location, shareToSNS, completion);
		}

		/// <summary>
		/// platformTypes is an array of native objects. The image parameter is typed NSObject, so
		/// no image check happens in C#.
		/// </summary>
		[Export("postSNSWithTypes:content:image:location:urlResource:completion:")]
		public virtual void PostSNSWithTypes(NSObject[] platformTypes, string content, NSObject image, CoreLocation.CLLocation location, UMSocialUrlResource urlResource, [BlockProxy(typeof(Trampolines.NIDUMSocialDataServiceCompletion))] UMSocialDataServiceCompletion completion) {
			Messaging.Send(this, "postSNSWithTypes:content:image:location:urlResource:completion:", platformTypes, content, image, location, urlResource, completion);
		}

		/// <summary>
		/// Same as the overload above, plus the view controller to present from. Both overloads
		/// forward every argument in selector order.
		/// </summary>
		[Export("postSNSWithTypes:content:image:location:urlResource:presentedController:completion:")]
		public virtual void PostSNSWithTypes(NSObject[] platformTypes, string content, NSObject image, CoreLocation.CLLocation location, UMSocialUrlResource urlResource, UIViewController presentedController, [BlockProxy(typeof(Trampolines.NIDUMSocialDataServiceCompletion))] UMSocialDataServiceCompletion completion) {
			Messaging.Send(this, "postSNSWithTypes:content:image:location:urlResource:presentedController:completion:", platformTypes, content, image, location, urlResource, presentedController, completion);
		}

		/// <summary>
		/// A single platform type string goes with an array of ids; the binding does not check that
		/// the array is non-empty.
		/// </summary>
		[Export("requestAddFollow:followedUsid:completion:")]
		public virtual void RequestAddFollow(string platformType, NSObject[] usids, [BlockProxy(typeof(Trampolines.NIDUMSocialDataServiceCompletion))] UMSocialDataServiceCompletion completion) {
			Messaging.Send(this, "requestAddFollow:followedUsid:completion:", platformType, usids, completion);
		}

		[Export("requestBindToSnsWithType:completion:")]
		public virtual void RequestBindToSnsWithType(string platformType, [BlockProxy(typeof(Trampolines.NIDUMSocialDataServiceCompletion))] UMSocialDataServiceCompletion completion) {
			Messaging.Send(this, "requestBindToSnsWithType:completion:", platformType, completion);
		}

		/// <summary>
		/// lastCommentTime is passed as a 64-bit value with no conversion in C#.
		/// </summary>
		[Export("requestCommentList:completion:")]
		public virtual void RequestCommentList(long lastCommentTime, [BlockProxy(typeof(Trampolines.NIDUMSocialDataServiceCompletion))] UMSocialDataServiceCompletion completion) {
			Messaging.Send(this, "requestCommentList:completion:", lastCommentTime, completion);
		}

		/// <summary>
		/// Takes an array of native objects and forwards it, together with the completion,
		/// unchanged.
		/// </summary>
		[Export("requestIsTokenValid:completion:")]
		public virtual void RequestIsTokenValid(NSObject[] snsArray, [BlockProxy(typeof(Trampolines.NIDUMSocialDataServiceCompletion))] UMSocialDataServiceCompletion completion) {
			Messaging.Send(this, "requestIsTokenValid:completion:", snsArray, completion);
		}

		[Export("requestSnsFriends:completion:")]
		public virtual void RequestSnsFriends(string platformType, [BlockProxy(typeof(Trampolines.NIDUMSocialDataServiceCompletion))] UMSocialDataServiceCompletion completion) {
			Messaging.Send(this, "requestSnsFriends:completion:", platformType, completion);
		}

		[Export("requestSnsInformation:completion:")]
		public virtual void RequestSnsInformation(string platformType, [BlockProxy(typeof(Trampolines.NIDUMSocialDataServiceCompletion))] UMSocialDataServiceCompletion completion) {
			Messaging.Send(this, "requestSnsInformation:completion:", platformType, completion);
		}

		[Export("requestSocialAccountWithCompletion:")]
		public virtual void RequestSocialAccountWithCompletion([BlockProxy(typeof(Trampolines.NIDUMSocialDataServiceCompletion))] UMSocialDataServiceCompletion completion) {
			Messaging.Send(this, "requestSocialAccountWithCompletion:", completion);
		}

		[Export("requestSocialDataWithCompletion:")]
		public virtual void RequestSocialDataWithCompletion([BlockProxy(typeof(Trampolines.NIDUMSocialDataServiceCompletion))] UMSocialDataServiceCompletion completion) {
			Messaging.Send(this, "requestSocialDataWithCompletion:", completion);
		}

		[Export("requestUnBindToSnsWithCompletion:")]
		public virtual void RequestUnBindToSnsWithCompletion([BlockProxy(typeof(Trampolines.NIDUMSocialDataServiceCompletion))] UMSocialDataServiceCompletion completion) {
			Messaging.Send(this, "requestUnBindToSnsWithCompletion:", completion);
		}

		[Export("requestUnOauthWithType:completion:")]
		public virtual void RequestUnOauthWithType(string platformType, [BlockProxy(typeof(Trampolines.NIDUMSocialDataServiceCompletion))] UMSocialDataServiceCompletion completion) {
			Messaging.Send(this, "requestUnOauthWithType:completion:", platformType, completion);
		}

		/// <summary>
		/// Copy semantics: the native side copies the block, so it outlives this call rather than
		/// depending on the C# delegate reference.
		/// </summary>
		public virtual UMSocialDataServiceCompletion Completion { [Export("setCompletion:", ArgumentSemantic.Copy)] set { Messaging.Send(this, "setCompletion:", value); } }

		public virtual UMSocialData SocialData { [Export("setSocialData:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setSocialData:", value); } }

		/// <summary>
		/// Sent as a plain method rather than a property; the binding gives no ArgumentSemantic, so
		/// it states no ownership rule for the delegate.
		/// </summary>
		[Export("setUMSocialDelegate:")]
		public virtual void SetUMSocialDelegate(UMSocialDataDelegate _delegate) {
			Messaging.Send(this, "setUMSocialDelegate:", _delegate);
		}

		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
		}

	}

	/// <summary>
	/// Three native protocol callbacks. Each Export string must match the native selector for the
	/// callback to be routed.
	/// </summary>
	interface IUMSocialUIDelegate
	{
		[Export("didCloseUIViewController:")]
		void DidCloseUIViewController (UMSViewControllerType fromViewControllerType);

		[Export("didFinishGetUMSocialDataInViewController:")]
		void DidFinishGetUMSocialDataInViewController (UMSocialResponseEntity response);

		[Export("didSelectSocialPlatform:withSocialData:")]
		void DidSelectSocialPlatform (string platformName, UMSocialData socialData);

	}

	/// <summary>
	/// Register with false marks this as a new class rather than a wrapper for an existing native
	/// one. Every method body is empty, so a caller reacts by subclassing and overriding. With
	/// Model, only overridden methods are reported to the native side as implemented.
	/// </summary>
	[Model, Protocol]
	[Foundation.RegisterAttribute("UMSocialUIDelegate", false)]
	public class UMSocialUIDelegate : Foundation.NSObject, IUMSocialUIDelegate {
		[Export("didCloseUIViewController:")]
		public virtual void DidCloseUIViewController(UMSViewControllerType fromViewControllerType) {
		}

		[Export("didFinishGetUMSocialDataInViewController:")]
		public virtual void DidFinishGetUMSocialDataInViewController(UMSocialResponseEntity response) {
		}

		[Export("didSelectSocialPlatform:withSocialData:")]
		public virtual void DidSelectSocialPlatform(string platformName, UMSocialData socialData) {
		}

	}

	/// <summary>
	/// Holds the controller state for presenting the share UI. The navigation and view controller
	/// setters use Assign, so the native side keeps no strong reference and the caller must keep
	/// those controllers alive while they are in use.
	/// </summary>
	[Foundation.RegisterAttribute("UMSocialControllerService", true)]
	public class UMSocialControllerService : Foundation.NSObject {
		public virtual UINavigationController CurrentNavigationController { [Export("setCurrentNavigationController:", ArgumentSemantic.Assign)] set { Messaging.Send(this, "setCurrentNavigationController:", value); } }

		public virtual string CurrentSnsPlatformName { [Export("setCurrentSnsPlatformName:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setCurrentSnsPlatformName:", value); } }

		public virtual UIViewController CurrentViewController { [Export("setCurrentViewController:", ArgumentSemantic.Assign)] set { Messaging.Send(this, "setCurrentViewController:", value); } }

		public virtual UMSViewControllerType NextViewController { [Export("setNextViewController:", ArgumentSemantic.Assign)] set { Messaging.Send(this, "setNextViewController:", value); } }

		/// <summary>
		/// Sets text, image and UI delegate in one native call instead of three. The image is typed
		/// NSObject and passes through unchecked.
		/// </summary>
		[Export("setShareText:shareImage:socialUIDelegate:")]
		public virtual void SetShareText(string shareText, NSObject shareImage, UMSocialUIDelegate socialUIDelegate) {
			Messaging.Send(this, "setShareText:shareImage:socialUIDelegate:", shareText, shareImage, socialUIDelegate);
		}

		public virtual UMSocialData SocialData { [Export("setSocialData:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setSocialData:", value); } }

		/// <summary>
		/// Forwards to WeakSocialUIDelegate. That setter uses Assign, so keep a C# reference to the
		/// delegate, or it can be collected while the native side still points at it.
		/// </summary>
		public UMSocialUIDelegate SocialUIDelegate { set { WeakSocialUIDelegate = value; } }

		public virtual NSObject WeakSocialUIDelegate { [Export("setSocialUIDelegate:", ArgumentSemantic.Assign)] set { Messaging.Send(this, "setSocialUIDelegate:", value); } }

		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
		}

	}

	/// <summary>
	/// A UIView subclass whose two methods forward only their selectors, plus the host view for
	/// ShowInView.
	/// </summary>
	[Foundation.RegisterAttribute("UMSocialIconActionSheet", true)]
	public class UMSocialIconActionSheet : UIKit.UIView {
		[Export("dismiss")]
		public virtual void Dismiss() {
			Messaging.Send(this, "dismiss");
		}

		[Export("showInView:")]
		public virtual void ShowInView(UIView showView) {
			Messaging.Send(this, "showInView:", showView);
		}

	}

	/// <summary>
	/// Static entry points only. Each call goes to the native class through SendClass, so no
	/// instance is created or needed.
	/// </summary>
	[Foundation.RegisterAttribute("UMSocialSnsService", true)]
	public class UMSocialSnsService : Foundation.NSObject {
		[Export("applicationDidBecomeActive")]
		public static void ApplicationDidBecomeActive() {
			Messaging.SendClass("UMSocialSnsService", "applicationDidBecomeActive");
		}

		/// <summary>
		/// Both present methods take the same six arguments in the same order and differ only in
		/// the selector they send. snsNames must hold native objects.
		/// </summary>
		[Export("presentSnsController:appKey:shareText:shareImage:shareToSnsNames:delegate:")]
		public static void PresentSnsController(UIViewController controller, string appKey, string shareText, NSObject shareImage, NSObject[] snsNames, UMSocialUIDelegate _delegate) {
			Messaging.SendClass("UMSocialSnsService", "presentSnsController:appKey:shareText:shareImage:shareToSnsNames:delegate:", controller, appKey, shareText, shareImage, snsNames, _delegate);
		}

		[Export("presentSnsIconSheetView:appKey:shareText:shareImage:shareToSnsNames:delegate:")]
		public static void PresentSnsIconSheetView(UIViewController controller, string appKey, string shareText, NSObject shareImage, NSObject[] snsNames, UMSocialUIDelegate _delegate) {
			Messaging.SendClass("UMSocialSnsService", "presentSnsIconSheetView:appKey:shareText:shareImage:shareToSnsNames:delegate:", controller, appKey, shareText, shareImage, snsNames, _delegate);
		}
	}

	/// <summary>
	/// The three strings are forwarded unchanged to the native class; no validation or storage
	/// happens in C#.
	/// </summary>
	[Foundation.RegisterAttribute("UMSocialWechatHandler", true)]
	public class UMSocialWechatHandler : Foundation.NSObject {
		[Export("setWXAppId:appSecret:url:")]
		public static void SetWXAppId(string app_Id, string appSecret, string url) {
			Messaging.SendClass("UMSocialWechatHandler", "setWXAppId:appSecret:url:", app_Id, appSecret, url);
		}
	}

}
