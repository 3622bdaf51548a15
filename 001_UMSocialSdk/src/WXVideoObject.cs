/*
 * Wraps a native video object given a normal and a low-band URL; both are write-only and forwarded
 * to Messaging.Send.
 */
using Foundation;
using ObjCRuntime;
using UIKit;

namespace UMSocialSdk
{
	[Register("WXVideoObject", true)]
	public class WXVideoObject : NSObject
	{
		public virtual string VideoLowBandUrl
		{
			[Export("setVideoLowBandUrl:", ArgumentSemantic.Retain)]
			set
			{
				Messaging.Send(this, "setVideoLowBandUrl:", value);
			}
		}

		public virtual string VideoUrl
		{
			[Export("setVideoUrl:", ArgumentSemantic.Retain)]
			set
			{
				Messaging.Send(this, "setVideoUrl:", value);
			}
		}
	}
}
