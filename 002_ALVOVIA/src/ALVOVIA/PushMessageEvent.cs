/*
 * Bus event with id "JL_007" carrying a push message's PushMessageTypeEnum type and one string
 * parameter. The parameterless constructor leaves the type at the enum's zero value and the
 * parameter null.
 */
using System;
using DSoft.Messaging;
using ALVOVIA.BLL;

namespace ALVOVIA
{
    /// <summary>
    /// 推送消息事件
    /// </summary>
    public class PushMessageEvent : MessageBusEvent
    {
      public const string kCustEventId = "JL_007";

      PushMessageTypeEnum mMsgType;
      string mMsgParam;

      public PushMessageEvent(PushMessageTypeEnum msgType, string msgParam) {
          mMsgType = msgType;
          mMsgParam = msgParam;
          TimeStamp = DateTime.Now;
      }

      public PushMessageEvent() {
      
      }

      /// <summary>
      /// Set-only with an empty body, so the constructor's time is not kept.
      /// </summary>
      public DateTime TimeStamp
      {
          set { }
      }

      public PushMessageTypeEnum MsgType
      {
          get { return mMsgType; } set { mMsgType = value; }
      }

      public string MsgParam
      {
          get { return mMsgParam; } set { mMsgParam = value; }
      }

      public override string EventId
      {
          get { return kCustEventId; }
      }
    }
}
