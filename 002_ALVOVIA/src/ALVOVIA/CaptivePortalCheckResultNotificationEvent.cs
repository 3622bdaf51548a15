/*
 * Same payload as CaptivePortalCheckResultEvent, a single InternetStateEnum value, published under
 * its own id "JL_005" so it is a separate message type on the bus. The parameterless constructor
 * leaves CheckResult at the enum's default value of zero.
 */
using System;
using DSoft.Messaging;
using ALVOVIA.BLL;

namespace ALVOVIA
{
    public class CaptivePortalCheckResultNotificationEvent : MessageBusEvent
    {
        public const string kCustEventId = "JL_005";

        InternetStateEnum mCheckResult;

        public CaptivePortalCheckResultNotificationEvent(InternetStateEnum checkResult)
        {
            mCheckResult = checkResult;
            TimeStamp = DateTime.Now;
        }

        public CaptivePortalCheckResultNotificationEvent()
        {

        }

        public InternetStateEnum CheckResult
        {
            get { return mCheckResult; } set { mCheckResult = value; }
        }
        public DateTime TimeStamp
        {
            set { }
        }
        public override string EventId
        {
            get { return kCustEventId; }
        }
    }
}
