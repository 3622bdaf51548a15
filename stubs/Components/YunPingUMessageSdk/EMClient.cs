// Stand-in for the YunPing UMessage chat SDK client: it prints what it is asked; no chat service is rebuilt.
using System;
using Foundation;

namespace YunPingUMessageSdk.EMClient
{
	public class EMClient
	{
		static readonly EMClient instance = new EMClient();
		public static EMClient Instance { get { return instance; } }
		public EMGroupManager GroupManager { get; } = new EMGroupManager();
	}

	public class EMGroupManager
	{
		/// <summary>Takes the user out of the chat group (all of the user's groups when groupId is null); prints "[chat] leave group ...".</summary>
		public void RemoveImGroupUser(string userId, string userGuid, string groupId, Action onSuccess, Action<string> onError)
		{
			PhoneLog.Print("[chat] leave group " + (groupId ?? "(all)") + " user " + userId);
			onSuccess?.Invoke();
		}
	}
}
