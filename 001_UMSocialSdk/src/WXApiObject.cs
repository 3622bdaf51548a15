namespace UMSocialSdk
{
	using Foundation;
	using ObjCRuntime;
	using System;

	/// <summary>
	/// Base for every request sent to the chat app; Type is an int whose meaning the native library
	/// defines.
	/// </summary>
	[Register("BaseReq", true)]
	public class BaseReq : NSObject {
		public virtual string OpenID { [Export("setOpenID:", ArgumentSemantic.Retain)] set { } }

		public virtual int Type { [Export("setType:")] set { } }

	}

	/// <summary>
	/// Base for every response; ErrCode and ErrStr carry the outcome reported by the native
	/// library.
	/// </summary>
	[Register("BaseResp", true)]
	public class BaseResp : NSObject {
		public virtual int ErrCode { [Export("setErrCode:")] set { } }

		public virtual string ErrStr { [Export("setErrStr:", ArgumentSemantic.Retain)] set { } }

		public virtual int Type { [Export("setType:")] set { } }

	}

	/// <summary>
	/// Payment request; all fields are passed to the native library as given, with no managed
	/// validation.
	/// </summary>
	[Register("PayReq", true)]
	public class PayReq : BaseReq {
		[Export("init")]
		public PayReq() {
		}

		/// <summary>
		/// The NSObjectFlag and IntPtr constructors are the binding's hooks for subclassing and for
		/// wrapping an existing native object.
		/// </summary>
		protected PayReq(NSObjectFlag t)
		{
		}

		protected internal PayReq(IntPtr handle)
		{
		}

		public virtual string NonceStr { [Export("setNonceStr:", ArgumentSemantic.Retain)] set { } }

		public virtual string Package { [Export("setPackage:", ArgumentSemantic.Retain)] set { } }

		public virtual string PartnerId { [Export("setPartnerId:", ArgumentSemantic.Retain)] set { } }

		public virtual string PrepayId { [Export("setPrepayId:", ArgumentSemantic.Retain)] set { } }

		public virtual string Sign { [Export("setSign:", ArgumentSemantic.Retain)] set { } }

		/// <summary>
		/// Unsigned 32-bit, so the value must fit in uint; C# overflow checks apply when a larger
		/// value is converted into it.
		/// </summary>
		public virtual uint TimeStamp { [Export("setTimeStamp:")] set { } }

	}

	[Register("PayResp", true)]
	public class PayResp : BaseResp {
		[Export("init")]
		public PayResp() {
		}

		protected PayResp(NSObjectFlag t)
		{
		}

		protected internal PayResp(IntPtr handle)
		{
		}

		public virtual string ReturnKey { [Export("setReturnKey:", ArgumentSemantic.Retain)] set { } }

	}

	/// <summary>
	/// Login request; State is returned in SendAuthResp.State, so a caller can match a response to
	/// its request.
	/// </summary>
	[Register("SendAuthReq", true)]
	public class SendAuthReq : BaseReq {
		[Export("init")]
		public SendAuthReq() {
		}

		protected SendAuthReq(NSObjectFlag t)
		{
		}

		protected internal SendAuthReq(IntPtr handle)
		{
		}

		public virtual string Scope { [Export("setScope:", ArgumentSemantic.Retain)] set { } }

		public virtual string State { [Export("setState:", ArgumentSemantic.Retain)] set { } }

	}

	/// <summary>
	/// Login response; Code is the value the caller exchanges for a session.
	/// </summary>
	[Register("SendAuthResp", true)]
	public class SendAuthResp : BaseResp {
		[Export("init")]
		public SendAuthResp() {
		}

		protected SendAuthResp(NSObjectFlag t)
		{
		}

		protected internal SendAuthResp(IntPtr handle)
		{
		}

		public virtual string Code { [Export("setCode:", ArgumentSemantic.Retain)] set { } }

		public virtual string Country { [Export("setCountry:", ArgumentSemantic.Retain)] set { } }

		public virtual string Lang { [Export("setLang:", ArgumentSemantic.Retain)] set { } }

		public virtual string State { [Export("setState:", ArgumentSemantic.Retain)] set { } }

	}

	/// <summary>
	/// BText selects whether Text or Message is sent, so set the flag to match the field that is
	/// filled in.
	/// </summary>
	[Register("SendMessageToWXReq", true)]
	public class SendMessageToWXReq : BaseReq {
		[Export("init")]
		public SendMessageToWXReq() {
		}

		protected SendMessageToWXReq(NSObjectFlag t)
		{
		}

		protected internal SendMessageToWXReq(IntPtr handle)
		{
		}


		public virtual bool BText { [Export("setBText:")] set { } }

		public virtual WXMediaMessage Message { [Export("setMessage:", ArgumentSemantic.Retain)] set { } }

		/// <summary>
		/// Int whose value picks the destination; the meaning of each value belongs to the native
		/// library.
		/// </summary>
		public virtual int Scene { [Export("setScene:")] set { } }

		public virtual string Text { [Export("setText:", ArgumentSemantic.Retain)] set { } }

		/// <summary>
		/// Empty Dispose override, as on the other classes that hold retained objects.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
		}

	}

	[Register("SendMessageToWXResp", true)]
	public class SendMessageToWXResp : BaseResp {
		[Export("init")]
		public SendMessageToWXResp() {
		}

		protected SendMessageToWXResp(NSObjectFlag t)
		{
		}

		protected internal SendMessageToWXResp(IntPtr handle)
		{
		}

		public virtual string Country { [Export("setCountry:", ArgumentSemantic.Retain)] set { } }

		public virtual string Lang { [Export("setLang:", ArgumentSemantic.Retain)] set { } }

	}

	[Register("GetMessageFromWXReq", true)]
	public class GetMessageFromWXReq : BaseReq {
		[Export("init")]
		public GetMessageFromWXReq() {
		}

		protected GetMessageFromWXReq(NSObjectFlag t)
		{
		}

		protected internal GetMessageFromWXReq(IntPtr handle)
		{
		}

		public virtual string Country { [Export("setCountry:", ArgumentSemantic.Retain)] set { } }

		public virtual string Lang { [Export("setLang:", ArgumentSemantic.Retain)] set { } }

	}

	[Register("GetMessageFromWXResp", true)]
	public class GetMessageFromWXResp : BaseResp {
		[Export("init")]
		public GetMessageFromWXResp() {
		}

		protected GetMessageFromWXResp(NSObjectFlag t)
		{
		}

		protected internal GetMessageFromWXResp(IntPtr handle)
		{
		}

		/// <summary>
		/// Same BText, Text and Message pairing as SendMessageToWXReq, here on the response.
		/// </summary>
		public virtual bool BText { [Export("setBText:")] set { } }

		public virtual WXMediaMessage Message { [Export("setMessage:", ArgumentSemantic.Retain)] set { } }

		public virtual string Text { [Export("setText:", ArgumentSemantic.Retain)] set { } }

		protected override void Dispose(bool disposing)
		{
		}

	}

	[Register("ShowMessageFromWXReq", true)]
	public class ShowMessageFromWXReq : BaseReq {
		[Export("init")]
		public ShowMessageFromWXReq() {
		}

		protected ShowMessageFromWXReq(NSObjectFlag t)
		{
		}

		protected internal ShowMessageFromWXReq(IntPtr handle)
		{
		}

		public virtual string Country { [Export("setCountry:", ArgumentSemantic.Retain)] set { } }

		public virtual string Lang { [Export("setLang:", ArgumentSemantic.Retain)] set { } }

		public virtual WXMediaMessage Message { [Export("setMessage:", ArgumentSemantic.Retain)] set { } }

		protected override void Dispose(bool disposing)
		{
		}

	}

	/// <summary>
	/// Adds no fields to BaseResp; only the base code, string and type are carried.
	/// </summary>
	[Register("ShowMessageFromWXResp", true)]
	public class ShowMessageFromWXResp : BaseResp {
		[Export("init")]
		public ShowMessageFromWXResp() {
		}

		protected ShowMessageFromWXResp(NSObjectFlag t)
		{
		}

		protected internal ShowMessageFromWXResp(IntPtr handle)
		{
		}

	}

	[Register("LaunchFromWXReq", true)]
	public class LaunchFromWXReq : BaseReq {
		[Export("init")]
		public LaunchFromWXReq() {
		}

		protected LaunchFromWXReq(NSObjectFlag t)
		{
		}

		protected internal LaunchFromWXReq(IntPtr handle)
		{
		}

		public virtual string Country { [Export("setCountry:", ArgumentSemantic.Retain)] set { } }

		public virtual string Lang { [Export("setLang:", ArgumentSemantic.Retain)] set { } }

		public virtual WXMediaMessage Message { [Export("setMessage:", ArgumentSemantic.Retain)] set { } }

		protected override void Dispose(bool disposing)
		{
		}

	}

	[Register("JumpToBizProfileReq", true)]
	public class JumpToBizProfileReq : BaseReq {
		[Export("init")]
		public JumpToBizProfileReq() {
		}

		protected JumpToBizProfileReq(NSObjectFlag t)
		{
		}

		protected internal JumpToBizProfileReq(IntPtr handle)
		{
		}

		public virtual string ExtMsg { [Export("setExtMsg:", ArgumentSemantic.Retain)] set { } }

		public virtual int ProfileType { [Export("setProfileType:")] set { } }

		public virtual string Username { [Export("setUsername:", ArgumentSemantic.Retain)] set { } }

	}

	[Register("JumpToBizWebviewReq", true)]
	public class JumpToBizWebviewReq : BaseReq {
		[Export("init")]
		public JumpToBizWebviewReq() {
		}

		protected JumpToBizWebviewReq(NSObjectFlag t)
		{
		}

		protected internal JumpToBizWebviewReq(IntPtr handle)
		{
		}

		public virtual string ExtMsg { [Export("setExtMsg:", ArgumentSemantic.Retain)] set { } }

		/// <summary>
		/// The selector is spelled setTousrname:, so the property name must stay as it is for the
		/// binding to match.
		/// </summary>
		public virtual string Tousrname { [Export("setTousrname:", ArgumentSemantic.Retain)] set { } }

		public virtual int WebType { [Export("setWebType:")] set { } }

	}

	[Register("WXCardItem", true)]
	public class WXCardItem : NSObject {
		public virtual string CardId { [Export("setCardId:", ArgumentSemantic.Retain)] set { } }

		/// <summary>
		/// Unsigned state value whose meaning the native library defines.
		/// </summary>
		public virtual uint CardState { [Export("setCardState:")] set { } }

		public virtual string ExtMsg { [Export("setExtMsg:", ArgumentSemantic.Retain)] set { } }

	}

	[Register("AddCardToWXCardPackageReq", true)]
	public class AddCardToWXCardPackageReq : BaseReq {
		[Export("init")]
		public AddCardToWXCardPackageReq() {
		}

		protected AddCardToWXCardPackageReq(NSObjectFlag t)
		{
		}

		protected internal AddCardToWXCardPackageReq(IntPtr handle)
		{
		}

		/// <summary>
		/// A retained array of NSObject; each element is expected to be a WXCardItem, but nothing
		/// here enforces it.
		/// </summary>
		public virtual NSObject[] CardAry { [Export("setCardAry:", ArgumentSemantic.Retain)] set { } }

		protected override void Dispose(bool disposing)
		{
		}
	}
}
