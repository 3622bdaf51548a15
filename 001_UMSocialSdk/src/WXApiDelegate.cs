/*
 * Managed base for a native delegate protocol; both callbacks do nothing unless a subclass
 * overrides them.
 */
using Foundation;

namespace UMSocialSdk
{
	[Model]
	[Register("WXApiDelegate", false)]
	[Protocol]
	public class WXApiDelegate : NSObject, IWXApiDelegate
	{

		[Export("onReq:")]
		public virtual void OnReq(BaseReq req)
		{

		}

		[Export("onResp:")]
		public virtual void OnResp(BaseResp resp)
		{

		}
	}
}
