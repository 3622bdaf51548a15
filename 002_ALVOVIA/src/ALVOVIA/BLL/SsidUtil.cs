/*
 * Lists the SSIDs treated as free Wi-Fi; SsidUtil itself has no members beyond its constructor.
 */
using System;
using System.Collections.Generic;

namespace ALVOVIA.BLL
{
    /// <summary>
    /// Ssid工具类
    /// </summary>
    public class SsidUtil
    {
        public SsidUtil()
        {

        }
    }

    /// <summary>
    /// 免费WiFi的Ssid
    /// </summary>
    public static class FreeWiFiSsid
    {

        /// <summary>
        /// 报社免费WiFi
        /// </summary>
        public const string CALRAVIO = "阿克苏日报免费WiFi";

        /// <summary>
        /// CMCC-XJ
        /// </summary>
        public const string CMCC_XJ = "CMCC-XJ";

        /// <summary>
        /// 免费WiFi的Ssid清单
        /// </summary>
        public static List<String> FreeWiFiSsidList
        {
            get {
                // Built on first read in the order CALRAVIO, then CMCC_XJ. Setting the public
                // field back to null makes the next read build a fresh list.
                if (null == freeWiFiSsidList) {
                    freeWiFiSsidList = new List<string>();
                    freeWiFiSsidList.Add(CALRAVIO);
                    freeWiFiSsidList.Add(CMCC_XJ);
                }
                // All callers get the same list object, so an Add or Remove by one is seen by the
                // rest.
                return freeWiFiSsidList;
            }
        }

        /// <summary>
        /// 免费WiFi的Ssid清单
        /// </summary>
        public static List<String> freeWiFiSsidList = null;
    }
}
