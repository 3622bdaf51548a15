namespace ALVOVIA.BLL
{
    public partial class OpResult
    {
        public enum OpOptionEnum
        {
            OpNone,
            OpGetScore
        }
    }

    /// <summary>
    /// What a score call answers: OpCode says what was done, Response carries the server's answer.
    /// </summary>
    public class ScoreOpResult
    {
        public OpResult.OpOptionEnum OpCode;
        public object Response;
    }
}

namespace ALVOVIA
{
    using System;
    using System.Threading.Tasks;
    using ALVOVIA.BLL;
    using ALVOVIA.Common;

    public static class LoginHelperScore
    {
        /// <summary>
        /// Asks the server for the points of this event: onScore hears the points, onFail a refusal.
        /// Nothing happens without a logged-in account.
        /// </summary>
        public static async Task LoginViaScoreHistory(this LoginHelper helper, ScoreEventType type, string param, Action<ScoreOpResult> onScore, Action<ScoreOpResult> onFail)
        {
            var account = App.Instance.game_account;
            if (account == null || string.IsNullOrEmpty(account.mobile))
            {
                return;
            }
            var score = await new ScoreOperationBiz().UpdateAppOperationTimes(type);
            if (score != null)
            {
                onScore(new ScoreOpResult { OpCode = OpResult.OpOptionEnum.OpGetScore, Response = score });
            }
            else
            {
                onFail(new ScoreOpResult { OpCode = OpResult.OpOptionEnum.OpGetScore });
            }
        }
    }
}
