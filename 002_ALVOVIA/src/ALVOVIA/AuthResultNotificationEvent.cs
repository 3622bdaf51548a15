/*
 * Carries the same success flag and error text as AuthResultEvent, but under its own id "JL_004",
 * so bus subscribers tell the two apart by type and id. The parameterless constructor leaves the
 * flag false and the text null.
 */
using System;
using DSoft.Messaging;
using ALVOVIA.BLL;

namespace ALVOVIA
{
    public class AuthResultNotificationEvent : MessageBusEvent
    {
        public const string kCustEventId = "JL_004";

        bool mSuccess;
        string mErrorMsg;

        public AuthResultNotificationEvent(bool success, string errorMsg)
        {
            mSuccess = success;
            mErrorMsg = errorMsg;
            TimeStamp = DateTime.Now;
        }

        public AuthResultNotificationEvent()
        {

        }

        public bool Success
        {
            get { return mSuccess; } set { mSuccess = value; }
        }
        public string ErrorMsg
        {
            get { return mErrorMsg; } set { mErrorMsg = value; }
        }
        /// <summary>
        /// Nothing can be read back, and assigned values are dropped.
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
