/*
 * BonusService holds a static Encrypter that other screens test against null to decide whether
 * score features are shown. UserScore is the shared balance of points and minutes that network
 * callbacks update.
 */
using System.Collections.Generic;
using ALVOVIA.Common;
using ALVOVIA.Model;
using ALVOVIA.WebApi;
using System.Net.Http;
using MBProgressHUD;

namespace ALVOVIA
{
    public partial class BonusService
    {
        /// <summary>
        /// While this is null, NewsPicsDetailViewController hides its coin strip and the score
        /// label.
        /// </summary>
        public static SymmetricEncryptUtility Encrypter = null;

        public BonusService()
        {
        }
    }
    public class UserScore
    {
        public int RemainScore;
        public int RemainMinute;
        /// <summary>
        /// Logins counted since the score was read.
        /// </summary>
        public int loginSum;

        public int RemainHour {
            get {
                // Integer division, so the hours are rounded down: 125 minutes gives 2.
                return RemainMinute/60;
            }
        }

        public List<score_rule_resp> ScoreRule;
    }
}
