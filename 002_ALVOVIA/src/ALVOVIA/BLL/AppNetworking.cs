/*
 * Enumerations for the app's network layer. They cover network message kinds, the stages of
 * connecting to a free Wi‑Fi network with separate Cmcc_ and Calravio_ stage groups, the kind of
 * network in use, and the internet state.
 */
namespace ALVOVIA.BLL
{
	public enum AppNetMsgType
	{
		ConnectivityChange,
		CheckNetwork,
		ManualChangeState,
		CapativePortalCheckResult,
		BeginAuthenticate,
		AuthenticateSuccess,
		AuthFreeWiFiFail
	}

	/// <summary>
	/// 连接免费WIFI的过程
	/// </summary>
	public enum ConnectToFreeWifiProcessEnum
	{
		Check,
		CreateWifiConfig,
		ConnectingToSsid,
		WaitConnectedToSsid,
		BeginAuth,
		Cmcc_GetCmccUserPassword,
		Cmcc_GetPortalPage,
		Cmcc_MacBindProcess,
		Cmcc_LoginDo,
		Calravio_GetGateWayInfo,
		Calravio_GetToken,
		Calravio_ApAuth,
		Complete
	}

	public enum InUseNetworkTypeEnum
	{
		FreeWiFi,
		OtherWiFi,
		Mobile,
		None,
		Unknown
	}

	public enum InternetStateEnum
	{
		Connected,
		CapativePortal,
		NoNetwork,
		Unknown
	}
}
