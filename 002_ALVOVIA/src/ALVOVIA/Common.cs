using ALVOVIA.BLL;
using ALVOVIA.Common;
using ALVOVIA.Model;
using ALVOVIA.WebApi;
using Foundation;
using System;
using System.Net.NetworkInformation;
using UIKit;

namespace ALVOVIA
{
	#region "Enum"

	/// <summary>
	/// 登录状态
	/// </summary>
	public enum LoginStatusEnum
	{
		/// <summary>
		/// 离线
		/// </summary>
		NotLogin,
		/// <summary>
		///  正在登录
		/// </summary>
		Logining,
		/// <summary>
		/// 本地登陆成功
		/// </summary>
		LoginedLocal,
		/// <summary>
		/// 自动登陆成功
		/// </summary>
		Logined,
		/// <summary>
		/// 登录失败
		/// </summary>
		LoginFail,
		/// <summary>
		/// 需要手动重试登录
		/// </summary>
		NeedManualLogin
	}

	/// <summary>
	/// 网络认证状态
	/// </summary>
	public enum AuthStateEnum
	{
		/// <summary>
		/// 未认证
		/// </summary>
		NotAuth,
		/// <summary>
		/// 认证成功
		/// </summary>
		AuthSuccess,
		/// <summary>
		/// 认证失败
		/// </summary>
		AuthFail
	}

	/// <summary>
	/// Values are positional: NotLoad is 0 and NewNews is 3, so reordering changes any stored or
	/// compared number.
	/// </summary>
	public enum NewsLoadEnum
	{
		NotLoad,
		OffLineData,
		OnLineData,
		NewNews
	}

    public enum PushMessageTypeEnum{
        NewsAtricle
    }

    /// <summary>
    /// Also positional, from StartAd at 0 to NewsTuShuo at 3.
    /// </summary>
    public enum AppPictureType{
        StartAd,
        NewsRollAd,
        NewsTitle,
        NewsTuShuo
    }

	#endregion
}
