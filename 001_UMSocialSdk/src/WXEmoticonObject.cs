/*
 * Wraps a native object holding raw emoticon bytes, set through a write-only property that
 * forwards to Messaging.Send.
 */
using Foundation;
using ObjCRuntime;
using UIKit;

namespace UMSocialSdk
{
	[Register("WXEmoticonObject", true)]
	public class WXEmoticonObject : NSObject
	{
		public virtual NSData EmoticonData
		{
			[Export("setEmoticonData:", ArgumentSemantic.Retain)]
			set
			{
				Messaging.Send(this, "setEmoticonData:", value);
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
	}
}
