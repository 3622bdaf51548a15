/*
 * Groups error descriptions as static classes, each pairing a user-facing Chinese Message with a
 * Code string that identifies it. The codes share no fixed pattern or length, so they are compared
 * as whole strings.
 */
namespace ALVOVIA.ErrorCode
{
    /// <summary>
    /// http请求操作异常
    /// </summary>
    public static class HttpClientOperError
    {
        /// <summary>
        /// These are static readonly rather than const, so other assemblies read the value at run
        /// time instead of copying it in when they compile.
        /// </summary>
        public static readonly string Message = "与服务器通讯异常";
        public static readonly string Code = "DS001";
    }
    /// <summary>
    /// Json格式错误
    /// </summary>
    public static class JsonFormatError
    {
        public static readonly string Message = "Json格式错误";
        public static readonly string Code = "DS002";
    }
    /// <summary>
    /// 获取WiFiDog下Token异常
    /// </summary>
    public static class GetWiFiDogTokenError
    {
        public static readonly string Message = "WiFiDog下获取Token出错";
        public static readonly string Code = "DS0100";
    }
    /// <summary>
    /// 认证AP未授权
    /// </summary>
    public static class ApAuthDenied
    {
        public static readonly string Message = "该AP本次未授权登入";
        /// <summary>
        /// Differs from HttpClientOperError.Code only by one extra zero (DS0001 against DS001), so
        /// match codes exactly, never by prefix.
        /// </summary>
        public static readonly string Code = "DS0001";
    }

    /// <summary>
    /// CMCC-XJ认证失败
    /// </summary>
    public static class CmccAuthFailed
    {
        public static readonly string Message = "CMCC-XJ认证失败";
        public static readonly string Code = "DS1000";
    }

    /// <summary>
    /// 连接免费Ssid错误
    /// </summary>
    public static class ConnectFreeSsidError
    {
        public static readonly string Message = "连接免费Ssid错误";
        public static readonly string Code = "DSFSE001";
    }

    /// <summary>
    /// 读取Ap信息链接异常
    /// </summary>
    public static class ReadApInfoError
    {
        public static readonly string Message = "连接Ap认证服务异常";
        public static readonly string Code = "DSRAIE001";
    }

    /// <summary>
    /// 获取WiFiDog下Token异常
    /// </summary>
    public static class GetWiFiDogTokenError2
    {
        public static readonly string Message = "获取WiFiDog下Token链接异常";
        /// <summary>
        /// Uses a different code from GetWiFiDogTokenError (DS0100), so the two token failures can
        /// be told apart even though they share a summary.
        /// </summary>
        public static readonly string Code = "DS0100002";
    }

    /// <summary>
    /// Ap认证异常
    /// </summary>
    public static class ApAuthError
    {
        public static readonly string Message = "Ap认证异常";
        /// <summary>
        /// The code is a word rather than a number, as is ApAuthErrorStatusCode's.
        /// </summary>
        public static readonly string Code = "DSAPAUTHERROR";
    }

    /// <summary>
    /// Ap认证异常状态码
    /// </summary>
    public static class ApAuthErrorStatusCode
    {
        public static readonly string Message = "Ap认证异常状态码";
        public static readonly string Code = "DSAPAUTHERRORSTC";
    }

    /// <summary>
    /// WiFi.SetWifiEnableNetwork调用失败
    /// </summary>
    public static class WifiEnableNetworkFail
    {
        public static readonly string Message = "未能成功连接WiFi，请您重试！";
        public static readonly string Code = "WEN001";
    }

    /// <summary>
    /// WiFi.SetWifiEnableNetwork调用失败
    /// </summary>
    public static class WifiEnableNetworkTimeOut
    {
        public static readonly string Message = "未能成功连接WiFi【请求超时】，请您重试！";
        /// <summary>
        /// Shares its summary with WifiEnableNetworkFail but has its own code and a message that
        /// adds a timeout note, so callers can show which failure occurred.
        /// </summary>
        public static readonly string Code = "WEN002";
    }
}
