using Foundation;
using ObjCRuntime;
using UIKit;

namespace UMSocialSdk
{
	[Register("WXMusicObject", true)]
	public class WXMusicObject : NSObject
	{
		/// <summary>
		/// Four URL setters: data and page URLs, each with a low-band variant.
		/// </summary>
		public virtual string MusicDataUrl
		{
			[Export("setMusicDataUrl:", ArgumentSemantic.Retain)]
			set
			{
			}
		}

		public virtual string MusicLowBandDataUrl
		{
			[Export("setMusicLowBandDataUrl:", ArgumentSemantic.Retain)]
			set
			{
			}
		}

		public virtual string MusicLowBandUrl
		{
			[Export("setMusicLowBandUrl:", ArgumentSemantic.Retain)]
			set
			{
			}
		}

		public virtual string MusicUrl
		{
			[Export("setMusicUrl:", ArgumentSemantic.Retain)]
			set
			{
			}
		}
	}
}
