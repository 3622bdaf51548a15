/*
 * Bus event with id "JL_006" reporting a new position as double longitude and latitude, plus an
 * int count of minutes since the previous report. AppNetworkContext.Init subscribes a handler to
 * it.
 */
using System;
using DSoft.Messaging;

namespace ALVOVIA
{
    public class LocationChangeEvent : MessageBusEvent
    {
        public const string kCustEventId = "JL_006";

        double mLongitude;
        double mLatitude;
        int mMinutesFromLast;

        /// <summary>
        /// Longitude comes before latitude here; swapping the two arguments still compiles, since
        /// both are double.
        /// </summary>
        public LocationChangeEvent(double longitude, double latitude, int minutesFromLast)
        {
            mLongitude = longitude;
            mLatitude = latitude;
            mMinutesFromLast = minutesFromLast;
            TimeStamp = DateTime.Now;
        }

        public LocationChangeEvent()
        {

        }
        public DateTime TimeStamp
        {
            set { }
        }

        public double Longitude
        {
            get { return mLongitude; } set { mLongitude = value; }
        }
        public double Latitude
        {
            get { return mLatitude; } set { mLatitude = value; }
        }
        public int MinutesFromLast
        {
            get { return mMinutesFromLast; } set { mMinutesFromLast = value; }
        }

        public override string EventId
        {
            get { return kCustEventId; }
        }
    }
}
