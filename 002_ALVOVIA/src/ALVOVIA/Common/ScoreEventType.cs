/*
 * Enumerates the kinds of events a score change is recorded under.
 */
namespace ALVOVIA.Common
{
	/// <summary>
	/// 积分事件类型
	/// </summary>
	public enum ScoreEventType
	{
		APP_SHARE,
		AD_VIEW,
		AD_CLICK,
		SIGN_IN,
		NEWS_VIEW,
		NEWS_SHARE,
		SCORE_EXCHANGE_PER_HOUR
	}
}
