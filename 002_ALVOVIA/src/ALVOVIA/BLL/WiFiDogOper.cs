/*
 * Holds the state for a WiFiDog gateway login: gateway address, port and id, the phone's MAC, the
 * token, the public OperMessage text, and the current process step. The user agent is read from
 * DeviceUtil on each access.
 */
using System.Net.Http;
using ALVOVIA.ErrorCode;
using ALVOVIA.Model;
using ALVOVIA;
using ModernHttpClient;
using Newtonsoft.Json;
using System.Net.Sockets;

namespace ALVOVIA.BLL
{
    /// <summary>
    /// WiFiDog认证操作类
    /// </summary>
    public class WiFiDogOper
    {

        public string OperMessage;


        string gw_address;
        string gw_port;
        string gw_id;
        string mobile_mac;
        string token;

        ConnectToFreeWifiProcessEnum CurrentProcess;

        /// <summary>
        /// 默认的用户浏览器的useragent
        /// </summary>
        private static string DefaultUserAgent
        {
            get
            {
                return DeviceUtil.UserAgent;
            }
        }
    }
}
