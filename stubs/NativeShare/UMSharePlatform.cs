// Stand-in for the UMeng share platform enum the app names, with the native SDK's platform name for each.
using System;

namespace UMeng
{
	public enum UMSharePlatform { WXSession, WXTimeline, TencentWB, Sina, Email, Message }

	public static class UMSharePlatformNames
	{
		/// <summary>The platform name the native SDK takes in shareToSnsNames (e.g. "wxsession").</summary>
		public static string SnsName(this UMSharePlatform platform)
		{
			switch (platform)
			{
				case UMSharePlatform.WXSession: return "wxsession";
				case UMSharePlatform.WXTimeline: return "wxtimeline";
				case UMSharePlatform.TencentWB: return "tencent";
				case UMSharePlatform.Sina: return "sina";
				case UMSharePlatform.Email: return "email";
				case UMSharePlatform.Message: return "sms";
				default: throw new ArgumentOutOfRangeException(nameof(platform));
			}
		}
	}
}
