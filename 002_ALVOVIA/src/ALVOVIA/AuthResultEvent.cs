/*
 * Message-bus event carrying the outcome of an authentication attempt: a success flag and an error
 * text, under the fixed id "JL_003". AppNetworkContext.Init registers a handler for this type on
 * the default bus.
 */
using System;
using DSoft.Messaging;

namespace ALVOVIA
{
    public class AuthResultEvent : MessageBusEvent
    {
        public const string kCustEventId = "JL_003";

        bool mSuccess;
        string mErrorMsg;

        public AuthResultEvent(bool success, string errorMsg)
        {
            mSuccess = success;
            mErrorMsg = errorMsg;
            TimeStamp = DateTime.Now;
        }

        public AuthResultEvent()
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
        /// Write-only, and the setter stores nothing.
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
