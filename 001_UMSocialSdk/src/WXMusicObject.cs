/*
 * Wraps a native music object configured with four URL strings: MusicUrl and MusicDataUrl, plus a
 * low-band form of each. All four are setters only and forward to Messaging.Send, and the class
 * does not override Dispose.
 */
using Foundation;
using ObjCRuntime;
using UIKit;

namespace UMSocialSdk
{
	[Register("WXMusicObject", true)]
	public class WXMusicObject : NSObject
	{
		public virtual string MusicDataUrl
		{
			[Export("setMusicDataUrl:", ArgumentSemantic.Retain)]
			set
			{
				Messaging.Send(this, "setMusicDataUrl:", value);
			}
		}

		public virtual string MusicLowBandDataUrl
		{
			[Export("setMusicLowBandDataUrl:", ArgumentSemantic.Retain)]
			set
			{
				Messaging.Send(this, "setMusicLowBandDataUrl:", value);
			}
		}

		public virtual string MusicLowBandUrl
		{
			[Export("setMusicLowBandUrl:", ArgumentSemantic.Retain)]
			set
			{
				Messaging.Send(this, "setMusicLowBandUrl:", value);
			}
		}

		public virtual string MusicUrl
		{
			[Export("setMusicUrl:", ArgumentSemantic.Retain)]
			set
			{
				Messaging.Send(this, "setMusicUrl:", value);
			}
		}
	}
}
