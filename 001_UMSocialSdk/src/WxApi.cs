/*
 * Registers the managed type against the existing native class without exposing any members.
 */
using Foundation;


namespace UMSocialSdk
{
	[Register("WXApi", true)]
	public class WXApi : NSObject
	{
	}
}
