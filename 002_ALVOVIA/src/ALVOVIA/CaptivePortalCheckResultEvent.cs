/*
 * Bus event carrying the InternetStateEnum result of a captive-portal check under id "JL_002";
 * AppNetworkContext.Init subscribes a handler to this type.
 */
using System;
using DSoft.Messaging;
using ALVOVIA.BLL;

namespace ALVOVIA
{
    public class CaptivePortalCheckResultEvent : MessageBusEvent
    {
        public const string kCustEventId = "JL_002";

        InternetStateEnum mCheckResult;

        public CaptivePortalCheckResultEvent(InternetStateEnum checkResult) {
            mCheckResult = checkResult;
            TimeStamp = DateTime.Now;
        }

        public CaptivePortalCheckResultEvent()
        {

        }

        public InternetStateEnum CheckResult
        {
            get { return mCheckResult; } set { mCheckResult = value; }
        }
        /// <summary>
        /// Write-only; whatever is assigned, including the constructor's current time, is not
        /// stored.
        /// </summary>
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
