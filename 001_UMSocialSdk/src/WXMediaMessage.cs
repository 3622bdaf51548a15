/*
 * Builds a native message that groups a title, a description, a thumbnail and one media object
 * such as those wrapped in the sibling classes. Every member only writes: values go out by
 * selector name through Messaging.Send, and none can be read back. MediaObject is typed as plain
 * NSObject, so any wrapper is accepted without checking.
 */
using Foundation;
using ObjCRuntime;
using UIKit;

namespace UMSocialSdk
{
	[Register("WXMediaMessage", true)]
	public class WXMediaMessage : NSObject
	{
		/// <summary>
		/// This is a method rather than a property, and it takes a UIImage, while ThumbData below
		/// takes raw bytes.
		/// </summary>
		[Export("setThumbImage:")]
		public virtual void SetThumbImage(UIImage image)
		{
			Messaging.Send(this, "setThumbImage:", image);
		}

		public virtual string Description
		{
			[Export("setDescription:", ArgumentSemantic.Retain)]
			set
			{
				Messaging.Send(this, "setDescription:", value);
			}
		}

		public virtual NSObject MediaObject
		{
			[Export("setMediaObject:", ArgumentSemantic.Retain)]
			set
			{
				Messaging.Send(this, "setMediaObject:", value);
			}
		}

		public virtual string MediaTagName
		{
			[Export("setMediaTagName:", ArgumentSemantic.Retain)]
			set
			{
				Messaging.Send(this, "setMediaTagName:", value);
			}
		}

		public virtual string MessageAction
		{
			[Export("setMessageAction:", ArgumentSemantic.Retain)]
			set
			{
				Messaging.Send(this, "setMessageAction:", value);
			}
		}

		public virtual string MessageExt
		{
			[Export("setMessageExt:", ArgumentSemantic.Retain)]
			set
			{
				Messaging.Send(this, "setMessageExt:", value);
			}
		}

		public virtual NSData ThumbData
		{
			[Export("setThumbData:", ArgumentSemantic.Retain)]
			set
			{
				Messaging.Send(this, "setThumbData:", value);
			}
		}

		public virtual string Title
		{
			[Export("setTitle:", ArgumentSemantic.Retain)]
			set
			{
				Messaging.Send(this, "setTitle:", value);
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
	}
}
