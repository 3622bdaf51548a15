using System.Collections.Generic;
using System.Net;

namespace ALVOVIA.BLL
{
    /// <summary>
    /// 当前正在连接的WiFi是中国移动且需要认证的WiFi
    /// </summary>
    public class InUseCmccInfomation
    {
        /// <summary>
        /// 中国移动且需要认证
        /// </summary>
        public bool InUseFlag;

        /// <summary>
        /// 手机号码
        /// </summary>
        public string PhoneNum;

        /// <summary>
        /// 密码
        /// </summary>
        public string PhonePwd;

        /// <summary>
        /// 退出url
        /// </summary>
        public string LogoutUrl;

        /// <summary>
        /// 退出Cookie
        /// </summary>
        public List<System.Net.Cookie> LogoutCookie;
        /// <summary>
        /// 用户IP
        /// </summary>
        public string UserIp;
    }
}
