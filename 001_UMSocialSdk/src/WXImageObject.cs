/*
 * Wraps a native image object that can take image bytes, an image URL or both; nothing here checks
 * which one is set.
 */
using Foundation;
using ObjCRuntime;


namespace UMSocialSdk
{
    [Register("WXImageObject", true)]
	public class WXImageObject : NSObject
	{
		public virtual NSData ImageData
		{
			[Export("setImageData:", ArgumentSemantic.Retain)]
			set
			{
				Messaging.Send(this, "setImageData:", value);
			}
		}

		public virtual string ImageUrl
		{
			[Export("setImageUrl:", ArgumentSemantic.Retain)]
			set
			{
				Messaging.Send(this, "setImageUrl:", value);
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
	}
}
