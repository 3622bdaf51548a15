/*
 * Wraps a native object carrying file bytes and their extension; both properties are setters only
 * and forward by selector to Messaging.Send.
 */
using Foundation;
using ObjCRuntime;
using UIKit;

namespace UMSocialSdk
{
	[Register("WXFileObject", true)]
	public class WXFileObject : Foundation.NSObject
	{
		public virtual NSData FileData
		{
			[Export("setFileData:", ArgumentSemantic.Retain)]
			set
			{
				Messaging.Send(this, "setFileData:", value);
			}
		}

		public virtual string FileExtension
		{
			// The extension is passed on as a plain string and is not checked here.
			[Export("setFileExtension:", ArgumentSemantic.Retain)]
			set
			{
				Messaging.Send(this, "setFileExtension:", value);
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
	}
}
