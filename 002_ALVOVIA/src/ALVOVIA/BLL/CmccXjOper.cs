/*
 * Holds the state for a CMCC-XJ login: target URLs, an HTTP handler with its native cookie handler
 * and cookie list, an error counter and the current step of the connect process.
 */
using System.Collections.Generic;
using ALVOVIA.ErrorCode;
using System.Net.Http;
using ALVOVIA.Model;
using ALVOVIA;
using ModernHttpClient;
using System.Net;
using Newtonsoft.Json;

namespace ALVOVIA.BLL
{
    /// <summary>
    /// CMCC-XJ认证操作类
    /// </summary>
    public class CmccXjOper
    {

        string user_url;
        string cmcc_root_url;
        string OperMessage;

        HttpClientHandler handler;
        NativeCookieHandler ckhandler;
        List<Cookie> cookies;
        int loginCmccErrorCount;

        /// <summary>
        /// Static, so one value is shared by every instance.
        /// </summary>
        static string logoutUrl = null;

        ConnectToFreeWifiProcessEnum CurrentProcess;

        /// <summary>
        /// 默认的用户浏览器的useragent
        /// </summary>
        private static string DefaultUserAgent
        {
            get
            {
                // Read from DeviceUtil on each access; nothing is cached here.
                return DeviceUtil.UserAgent;
            }
        }

        private void SaveCookies(NativeCookieHandler handler)
        {
           
        }
    }
}
