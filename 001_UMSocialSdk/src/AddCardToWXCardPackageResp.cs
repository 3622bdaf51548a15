/*
 * Wraps an existing native response object so managed code can create one and hand it an array of
 * card objects. The array can only be written from this side.
 */
using System;
using Foundation;
using ObjCRuntime;
using UIKit;

namespace UMSocialSdk
{
	[Register("AddCardToWXCardPackageResp", true)]
	public class AddCardToWXCardPackageResp : BaseResp
	{
		//creat sdk objective c object
		[Export("init")]
		public AddCardToWXCardPackageResp ()
		{
			// This runs after the implicit base NSObject constructor, then sends init to the
			// native object by selector name.
			Messaging.Send(this, "init");
		}

		protected AddCardToWXCardPackageResp (NSObjectFlag t)
		{
		}

		protected internal AddCardToWXCardPackageResp (IntPtr handle) : base (handle)
		{
		}

		public virtual NSObject[] CardAry
		{
			// There is only a setter, so the array goes out through Messaging.Send and cannot be
			// read back here.
			[Export("setCardAry:", ArgumentSemantic.Retain)]
			set
			{
				Messaging.Send(this, "setCardAry:", (object)value);
			}
		}

		protected override void Dispose (bool disposing)
		{
			base.Dispose (disposing);
		}
	}
}
