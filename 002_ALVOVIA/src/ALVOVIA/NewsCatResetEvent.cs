/*
 * Bus event with id "JL_008" carrying two strings, the new category ids and the id of the category
 * moved last, passed through as given.
 */
using System;
using DSoft.Messaging;
using ALVOVIA.BLL;

namespace ALVOVIA
{
    /// <summary>
    /// 新闻栏目发生变动事件
    /// </summary>
    public class NewsCatResetEvent : MessageBusEvent
    {
        public const string kCustEventId = "JL_008";

        string mNewCatIds;
        string mLastMoveCatId;

        /// <summary>
        /// Unlike the other event constructors here, this one does not assign TimeStamp; since that
        /// setter stores nothing, the result is the same.
        /// </summary>
        public NewsCatResetEvent(string newCatIds, string lastMoveCatId)
        {
            mNewCatIds = newCatIds;
            mLastMoveCatId = lastMoveCatId;
        }

        public NewsCatResetEvent()
        {

        }

        public DateTime TimeStamp
        {
            set { }
        }

        public string NewCatIds
        {
            get { return mNewCatIds; } set { mNewCatIds = value; }
        }

        public string LastMoveCatId
        {
            get { return mLastMoveCatId; } set { mLastMoveCatId = value; }
        }

        public override string EventId
        {
            get { return kCustEventId; }
        }
    }
}
