using Foundation;
using ObjCRuntime;
using UIKit;

namespace UMSocialSdk
{
	/// <summary>
	/// Registered under the Objective-C name so native calls resolve to this type.
	/// </summary>
	[Register("WXMediaMessage", true)]
	public class WXMediaMessage : NSObject
	{
		[Export("setThumbImage:")]
		public virtual void SetThumbImage(UIImage image)
		{

		}

		public virtual string Description
		{
			// Selectors must keep the trailing colon; without it the runtime looks for a method
			// with no argument.
			[Export("setDescription:", ArgumentSemantic.Retain)]
			set
			{
			}
		}

		/// <summary>
		/// Takes any NSObject, such as the image, music, video, webpage, file, emoticon or app
		/// object types here.
		/// </summary>
		public virtual NSObject MediaObject
		{
			[Export("setMediaObject:", ArgumentSemantic.Retain)]
			set
			{
			}
		}

		public virtual string MediaTagName
		{
			[Export("setMediaTagName:", ArgumentSemantic.Retain)]
			set
			{
			}
		}

		public virtual string MessageAction
		{
			[Export("setMessageAction:", ArgumentSemantic.Retain)]
			set
			{
			}
		}

		public virtual string MessageExt
		{
			[Export("setMessageExt:", ArgumentSemantic.Retain)]
			set
			{
			}
		}

		/// <summary>
		/// Retain semantics: the native side keeps its own reference to the data.
		/// </summary>
		public virtual NSData ThumbData
		{
			[Export("setThumbData:", ArgumentSemantic.Retain)]
			set
			{
			}
		}

		public virtual string Title
		{
			[Export("setTitle:", ArgumentSemantic.Retain)]
			set
			{
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
	}
}
