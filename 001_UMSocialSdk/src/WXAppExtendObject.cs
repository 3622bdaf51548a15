/*
 * Wraps a native object that holds extra info, file bytes and a URL. Each property is write-only
 * and forwards its value by selector name to Messaging.Send.
 */
using Foundation;
using ObjCRuntime;
using UIKit;

namespace UMSocialSdk
{
	[Register("WXAppExtendObject", true)]
	public class WXAppExtendObject : NSObject
	{
		public virtual string ExtInfo
		{
			// No getter exists, so callers must keep their own copy of any value they set.
			[Export("setExtInfo:", ArgumentSemantic.Retain)]
			set
			{
				Messaging.Send(this, "setExtInfo:", value);
			}
		}

		public virtual NSData FileData
		{
			[Export("setFileData:", ArgumentSemantic.Retain)]
			set
			{
				Messaging.Send(this, "setFileData:", value);
			}
		}

		public virtual string Url
		{
			[Export("setUrl:", ArgumentSemantic.Retain)]
			set
			{
				Messaging.Send(this, "setUrl:", value);
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
	}
}
