/*
 * Binds the request and response objects of the WX messaging API for C#. BaseReq and BaseResp hold
 * the shared fields, and each derived class adds the setters for one kind of request or response.
 * Every derived request and response class follows one pattern: a parameterless constructor that
 * sends init to the native object, a protected NSObjectFlag constructor with an empty body, and a
 * protected internal IntPtr constructor that wraps an existing native handle. Properties are
 * write-only. Each setter forwards its value to Messaging.Send under the matching selector, with
 * Retain on object values so the native side keeps them.
 */
namespace UMSocialSdk
{
	using Foundation;
	using ObjCRuntime;
	using System;

	/// <summary>
	/// Register with true marks this as a wrapper for an existing native class. Its public
	/// constructor sends no init, unlike the derived classes' constructors.
	/// </summary>
	[Register("BaseReq", true)]
	public class BaseReq : NSObject {
		public BaseReq() {
		}

		/// <summary>
		/// Wraps an already existing native object by its handle instead of creating one.
		/// </summary>
		protected internal BaseReq(IntPtr handle) : base(handle) {
		}

		public virtual string OpenID { [Export("setOpenID:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setOpenID:", value); } }

		/// <summary>
		/// The int is forwarded with no range check. BaseResp declares its own Type setter; neither
		/// base class derives from the other.
		/// </summary>
		public virtual int Type { [Export("setType:")] set { Messaging.Send(this, "setType:", value); } }

	}

	[Register("BaseResp", true)]
	public class BaseResp : NSObject {
		public BaseResp() {
		}

		protected internal BaseResp(IntPtr handle) : base(handle) {
		}

		/// <summary>
		/// The error code and string are separate setters, so nothing keeps them consistent with
		/// each other.
		/// </summary>
		public virtual int ErrCode { [Export("setErrCode:")] set { Messaging.Send(this, "setErrCode:", value); } }

		public virtual string ErrStr { [Export("setErrStr:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setErrStr:", value); } }

		public virtual int Type { [Export("setType:")] set { Messaging.Send(this, "setType:", value); } }

	}

	[Register("PayReq", true)]
	public class PayReq : BaseReq {
		/// <summary>
		/// BaseReq() runs first, then init is sent to the native object this wrapper refers to.
		/// </summary>
		[Export("init")]
		public PayReq() {
			Messaging.Send(this, "init");
		}

		/// <summary>
		/// The body is empty and the implicit BaseReq() call sends no init, so nothing is
		/// initialized natively on this path.
		/// </summary>
		protected PayReq(NSObjectFlag t)
		{
		}

		/// <summary>
		/// Passes the handle up to BaseReq, which hands it to NSObject; no init is sent because the
		/// native object already exists.
		/// </summary>
		protected internal PayReq(IntPtr handle) : base(handle)
		{
		}

		public virtual string NonceStr { [Export("setNonceStr:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setNonceStr:", value); } }

		public virtual string Package { [Export("setPackage:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setPackage:", value); } }

		public virtual string PartnerId { [Export("setPartnerId:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setPartnerId:", value); } }

		public virtual string PrepayId { [Export("setPrepayId:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setPrepayId:", value); } }

		public virtual string Sign { [Export("setSign:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setSign:", value); } }

		/// <summary>
		/// Unsigned 32-bit, so the value range is 0 to 4294967295 and negative numbers cannot be
		/// passed.
		/// </summary>
		public virtual uint TimeStamp { [Export("setTimeStamp:")] set { Messaging.Send(this, "setTimeStamp:", value); } }

	}

	[Register("PayResp", true)]
	public class PayResp : BaseResp {
		[Export("init")]
		public PayResp() {
			Messaging.Send(this, "init");
		}

		protected PayResp(NSObjectFlag t)
		{
		}

		protected internal PayResp(IntPtr handle) : base(handle)
		{
		}

		/// <summary>
		/// PayResp's only addition to BaseResp's error code, error string and type.
		/// </summary>
		public virtual string ReturnKey { [Export("setReturnKey:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setReturnKey:", value); } }

	}

	[Register("SendAuthReq", true)]
	public class SendAuthReq : BaseReq {
		[Export("init")]
		public SendAuthReq() {
			Messaging.Send(this, "init");
		}

		protected SendAuthReq(NSObjectFlag t)
		{
		}

		protected internal SendAuthReq(IntPtr handle) : base(handle)
		{
		}

		/// <summary>
		/// Both strings are retained natively and forwarded without checks.
		/// </summary>
		public virtual string Scope { [Export("setScope:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setScope:", value); } }

		public virtual string State { [Export("setState:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setState:", value); } }

	}

	[Register("SendAuthResp", true)]
	public class SendAuthResp : BaseResp {
		[Export("init")]
		public SendAuthResp() {
			Messaging.Send(this, "init");
		}

		protected SendAuthResp(NSObjectFlag t)
		{
		}

		protected internal SendAuthResp(IntPtr handle) : base(handle)
		{
		}

		/// <summary>
		/// SendAuthResp also has a State setter. The binding does not compare it with the request's
		/// State; any check happens natively.
		/// </summary>
		public virtual string Code { [Export("setCode:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setCode:", value); } }

		public virtual string Country { [Export("setCountry:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setCountry:", value); } }

		public virtual string Lang { [Export("setLang:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setLang:", value); } }

		public virtual string State { [Export("setState:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setState:", value); } }

	}

	[Register("SendMessageToWXReq", true)]
	public class SendMessageToWXReq : BaseReq {
		[Export("init")]
		public SendMessageToWXReq() {
			Messaging.Send(this, "init");
		}

		protected SendMessageToWXReq(NSObjectFlag t)
		{
		}

		protected internal SendMessageToWXReq(IntPtr handle) : base(handle)
		{
		}


		/// <summary>
		/// Forwarded as a plain bool. No rule here ties it to Text or Message, so both can be set
		/// on one request.
		/// </summary>
		public virtual bool BText { [Export("setBText:")] set { Messaging.Send(this, "setBText:", value); } }

		/// <summary>
		/// Retained by the native request, so the message stays alive there after the C# reference
		/// is gone.
		/// </summary>
		public virtual WXMediaMessage Message { [Export("setMessage:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setMessage:", value); } }

		/// <summary>
		/// An int scene value is passed through unchecked.
		/// </summary>
		public virtual int Scene { [Export("setScene:")] set { Messaging.Send(this, "setScene:", value); } }

		public virtual string Text { [Export("setText:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setText:", value); } }

		/// <summary>
		/// Dispose hands on to the base, which releases the native object and what it retains.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

	}

	[Register("SendMessageToWXResp", true)]
	public class SendMessageToWXResp : BaseResp {
		[Export("init")]
		public SendMessageToWXResp() {
			Messaging.Send(this, "init");
		}

		protected SendMessageToWXResp(NSObjectFlag t)
		{
		}

		protected internal SendMessageToWXResp(IntPtr handle) : base(handle)
		{
		}

		/// <summary>
		/// Only country and language strings are added to the inherited response fields.
		/// </summary>
		public virtual string Country { [Export("setCountry:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setCountry:", value); } }

		public virtual string Lang { [Export("setLang:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setLang:", value); } }

	}

	[Register("GetMessageFromWXReq", true)]
	public class GetMessageFromWXReq : BaseReq {
		[Export("init")]
		public GetMessageFromWXReq() {
			Messaging.Send(this, "init");
		}

		protected GetMessageFromWXReq(NSObjectFlag t)
		{
		}

		protected internal GetMessageFromWXReq(IntPtr handle) : base(handle)
		{
		}

		public virtual string Country { [Export("setCountry:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setCountry:", value); } }

		public virtual string Lang { [Export("setLang:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setLang:", value); } }

	}

	[Register("GetMessageFromWXResp", true)]
	public class GetMessageFromWXResp : BaseResp {
		[Export("init")]
		public GetMessageFromWXResp() {
			Messaging.Send(this, "init");
		}

		protected GetMessageFromWXResp(NSObjectFlag t)
		{
		}

		protected internal GetMessageFromWXResp(IntPtr handle) : base(handle)
		{
		}

		/// <summary>
		/// Carries the same BText, Message and Text setters as SendMessageToWXReq, without Scene.
		/// </summary>
		public virtual bool BText { [Export("setBText:")] set { Messaging.Send(this, "setBText:", value); } }

		public virtual WXMediaMessage Message { [Export("setMessage:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setMessage:", value); } }

		public virtual string Text { [Export("setText:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setText:", value); } }

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

	}

	[Register("ShowMessageFromWXReq", true)]
	public class ShowMessageFromWXReq : BaseReq {
		[Export("init")]
		public ShowMessageFromWXReq() {
			Messaging.Send(this, "init");
		}

		protected ShowMessageFromWXReq(NSObjectFlag t)
		{
		}

		protected internal ShowMessageFromWXReq(IntPtr handle) : base(handle)
		{
		}

		public virtual string Country { [Export("setCountry:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setCountry:", value); } }

		public virtual string Lang { [Export("setLang:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setLang:", value); } }

		public virtual WXMediaMessage Message { [Export("setMessage:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setMessage:", value); } }

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

	}

	/// <summary>
	/// Adds no setters; only BaseResp's error code, error string and type can be set.
	/// </summary>
	[Register("ShowMessageFromWXResp", true)]
	public class ShowMessageFromWXResp : BaseResp {
		[Export("init")]
		public ShowMessageFromWXResp() {
			Messaging.Send(this, "init");
		}

		protected ShowMessageFromWXResp(NSObjectFlag t)
		{
		}

		protected internal ShowMessageFromWXResp(IntPtr handle) : base(handle)
		{
		}

	}

	[Register("LaunchFromWXReq", true)]
	public class LaunchFromWXReq : BaseReq {
		[Export("init")]
		public LaunchFromWXReq() {
			Messaging.Send(this, "init");
		}

		protected LaunchFromWXReq(NSObjectFlag t)
		{
		}

		protected internal LaunchFromWXReq(IntPtr handle) : base(handle)
		{
		}

		/// <summary>
		/// Same country, language and message setters as ShowMessageFromWXReq.
		/// </summary>
		public virtual string Country { [Export("setCountry:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setCountry:", value); } }

		public virtual string Lang { [Export("setLang:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setLang:", value); } }

		public virtual WXMediaMessage Message { [Export("setMessage:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setMessage:", value); } }

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

	}

	[Register("JumpToBizProfileReq", true)]
	public class JumpToBizProfileReq : BaseReq {
		[Export("init")]
		public JumpToBizProfileReq() {
			Messaging.Send(this, "init");
		}

		protected JumpToBizProfileReq(NSObjectFlag t)
		{
		}

		protected internal JumpToBizProfileReq(IntPtr handle) : base(handle)
		{
		}

		public virtual string ExtMsg { [Export("setExtMsg:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setExtMsg:", value); } }

		/// <summary>
		/// The profile type is an int forwarded unchecked, next to two retained strings.
		/// </summary>
		public virtual int ProfileType { [Export("setProfileType:")] set { Messaging.Send(this, "setProfileType:", value); } }

		public virtual string Username { [Export("setUsername:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setUsername:", value); } }

	}

	[Register("JumpToBizWebviewReq", true)]
	public class JumpToBizWebviewReq : BaseReq {
		[Export("init")]
		public JumpToBizWebviewReq() {
			Messaging.Send(this, "init");
		}

		protected JumpToBizWebviewReq(NSObjectFlag t)
		{
		}

		protected internal JumpToBizWebviewReq(IntPtr handle) : base(handle)
		{
		}

		public virtual string ExtMsg { [Export("setExtMsg:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setExtMsg:", value); } }

		public virtual string Tousrname { [Export("setTousrname:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setTousrname:", value); } }

		/// <summary>
		/// The web type is an int forwarded unchecked.
		/// </summary>
		public virtual int WebType { [Export("setWebType:")] set { Messaging.Send(this, "setWebType:", value); } }

	}

	/// <summary>
	/// Declares no constructors, so only NSObject's parameterless constructor is available and no
	/// init is sent here. CardState is unsigned 32-bit.
	/// </summary>
	[Register("WXCardItem", true)]
	public class WXCardItem : NSObject {
		public virtual string CardId { [Export("setCardId:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setCardId:", value); } }

		public virtual uint CardState { [Export("setCardState:")] set { Messaging.Send(this, "setCardState:", value); } }

		public virtual string ExtMsg { [Export("setExtMsg:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setExtMsg:", value); } }

	}

	[Register("AddCardToWXCardPackageReq", true)]
	public class AddCardToWXCardPackageReq : BaseReq {
		[Export("init")]
		public AddCardToWXCardPackageReq() {
			Messaging.Send(this, "init");
		}

		protected AddCardToWXCardPackageReq(NSObjectFlag t)
		{
		}

		protected internal AddCardToWXCardPackageReq(IntPtr handle) : base(handle)
		{
		}

		/// <summary>
		/// The cast to object passes the whole array as a single argument. In the other calls that
		/// take arrays, the array sits beside further arguments.
		/// </summary>
		public virtual NSObject[] CardAry { [Export("setCardAry:", ArgumentSemantic.Retain)] set { Messaging.Send(this, "setCardAry:", (object)value); } }

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
	}
}
