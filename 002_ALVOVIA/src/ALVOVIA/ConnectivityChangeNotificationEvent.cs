/*
 * Bus event with id "JL_001" reporting one flag, whether the device is connected; the
 * parameterless constructor leaves it false.
 */
using System;
using DSoft.Messaging;

namespace ALVOVIA
{
    public class ConnectivityChangeNotificationEvent : MessageBusEvent
    {
        public const string kCustEventId = "JL_001";

        bool mIsConnected;

        public ConnectivityChangeNotificationEvent(bool isConnected)
        {
            mIsConnected = isConnected;
            TimeStamp = DateTime.Now;
        }

        public ConnectivityChangeNotificationEvent() { 
        }

        public bool IsConnected
        {
            get { return mIsConnected; } set { mIsConnected = value; }
        }
        /// <summary>
        /// Set-only and stores nothing, so no time can be read from the event.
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
