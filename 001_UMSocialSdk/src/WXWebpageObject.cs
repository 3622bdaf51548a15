/*
 * Wraps a native webpage object whose single write-only URL is forwarded to Messaging.Send.
 */
using Foundation;
using ObjCRuntime;
using UIKit;

namespace UMSocialSdk
{
	[Register("WXWebpageObject", true)]
	public class WXWebpageObject : NSObject
	{
		public virtual string WebpageUrl
		{
			[Export("setWebpageUrl:", ArgumentSemantic.Retain)]
			set
			{
				Messaging.Send(this, "setWebpageUrl:", value);
			}
		}
	}
}
