/*
 * Drives the account screens through TestPhone command scripts and checks three kinds of result:
 * the toast, alert, push and pop lines the commands print, the widget states in
 * TestPhone.Screen(), and what the local test server accepts afterwards. A plain TestPhone.Start
 * clears saved data, so one test's login does not carry into the next; Start(clearSaved: false)
 * acts as an app restart that keeps it. ServerLogin checks the server's side over loopback HTTP,
 * apart from the app. Verify codes are not known in advance, so Sms reads them from the console.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Foundation;
using UIKit;
using Xunit;
using ALVOVIA.Data.Simple;
using ALVOVIA.WebApi;

namespace ALVOVIA.Tests
{
	public class AccountTests
	{
		/// <summary>
		/// Blocking GET against the local test server; .Result waits on the task and rethrows any
		/// failure wrapped in an AggregateException.
		/// </summary>
		static string Server(string path)
		{
			using (var client = new HttpClient())
			{
				return client.GetStringAsync("http://127.0.0.1:" + TestPhone.Port + path).Result;
			}
		}

		static bool ServerLogin(string mobile, string password)
		{
			using (var client = new HttpClient())
			{
				// The JSON is built by concatenation, so the mobile and password passed here must
				// not contain quotes or backslashes.
				var body = new StringContent("{\"mobile\":\"" + mobile + "\",\"password\":\"" + password + "\"}");
				// True only when the reply text contains "result":1, so a refusal, a reply spaced
				// differently or an error body all read as false.
				return client.PostAsync("http://127.0.0.1:" + TestPhone.Port + "/login_by_password", body).Result
					.Content.ReadAsStringAsync().Result.Contains("\"result\":1");
			}
		}

		// Runs the commands and returns the verify code the server sent meanwhile, read from its [sms] line.
		static string Sms(params string[] commands)
		{
			// Console output is captured because the server prints each code it sends as an [sms]
			// line; the old writer is restored in finally, so a failing command does not leave
			// later output swallowed.
			var was = Console.Out;
			var printed = new StringWriter();
			Console.SetOut(printed);
			try { TestPhone.Do(commands); } finally { Console.SetOut(was); }
			// The pattern wants "[sms] <digits> <digits>" and returns the second number, e.g.
			// "[sms] 13900000001 482913" gives "482913"; only the first match counts, and with no
			// such line the group is empty and "" comes back.
			return Regex.Match(printed.ToString(), @"\[sms\] \d+ (\d+)").Groups[1].Value;
		}

		[Fact]
		public void RegisterCreatesTheAccountLogsInAndShowsIt()
		{
			TestPhone.Start();
			// The wait lets the code request reach the server before the console capture ends.
			var code = Sms("open RegisterViewController", "type tfdMobile 13900000001", "tap btnGetVerifyCode", "wait 500");
			// Second registration step: the captured code, a numeric password and a nickname; the
			// account screen must be pushed once registration succeeds.
			var shown = TestPhone.Do("type tfdVerifyCode " + code, "tap btnNext", "wait 500", "type tfdPassword 654321", "type tfdGuid bob", "tap btnRegisterNow", "wait 1500");
			Assert.Contains("[push] AccountInfoViewController", shown);
			var screen = TestPhone.Screen();
			Assert.Contains("lNickNameValue \"bob\"", screen);
			Assert.Contains("lAccountValue \"13900000001\"", screen);
			// Shows the account exists on the server with the chosen password, not only in the
			// app.
			Assert.True(ServerLogin("13900000001", "654321"));
		}

		[Fact]
		public void RegisterRefusesBadInputAndExistingMobile()
		{
			TestPhone.Start();
			TestPhone.Do("open RegisterViewController");
			// With the mobile field empty the check fails before any request, so no wait is
			// needed.
			Assert.Contains("[toast] 手机号码为空", TestPhone.Do("tap btnGetVerifyCode"));
			// Ten digits starting with 2 breaks the rule of eleven digits starting with 1.
			Assert.Contains("[toast] 手机号码为1开关的11位数字", TestPhone.Do("type tfdMobile 2380000000", "tap btnGetVerifyCode", "wait 300"));
			// The code field stays hidden, so the rejected number never moved the form on.
			Assert.Contains("tfdVerifyCode \"\" hidden", TestPhone.Screen());
			// 13800000000 is the account TestPhone.Login uses, already on the server, so btnNext
			// raises an alert instead of moving on.
			Assert.Contains("[alert] 提醒 | 手机号已经注册！ | 确定, 取消", TestPhone.Do("type tfdMobile 13800000000", "tap btnNext", "wait 500"));
			// alert 1 picks the second button; the new number then moves on without any code being
			// requested.
			TestPhone.Do("alert 1", "type tfdMobile 13900000003", "tap btnNext", "wait 500");
			// The local checks run in order: password format first, then nickname presence, then
			// nickname length, where 16 characters exceed the 15 limit.
			Assert.Contains("[toast] 游戏密码须为数字不超过10位", TestPhone.Do("type tfdPassword abc", "tap btnRegisterNow"));
			Assert.Contains("[toast] 攻略名称为空", TestPhone.Do("type tfdPassword 123", "tap btnRegisterNow"));
			Assert.Contains("[toast] 攻略名称长度不超过15个字符", TestPhone.Do("type tfdGuid 1234567890123456", "tap btnRegisterNow", "wait 300"));
			// All local checks pass, so the server is asked and refuses, since no code was sent
			// for this number; the failed login shows no account was created.
			Assert.Contains("[toast] 失败:验证码错误", TestPhone.Do("type tfdGuid bob", "tap btnRegisterNow", "wait 800"));
			Assert.False(ServerLogin("13900000003", "123"));
		}

		[Fact]
		public void LoginKeepsTheAccountAndBackgroundLoginUsesIt()
		{
			TestPhone.Start();
			// Login leaves three traces checked here: the in-memory account, the login info and
			// the password saved through AccountConfig.
			TestPhone.Login();
			Assert.Equal("测试用户", App.Instance.game_account.account_name);
			Assert.Equal("13800000000", getLoginInfo.Login_Account);
			Assert.Equal("123456", new AccountConfig().ReadAccountPassword());

			// Restart that keeps saved data: the app must log back in on its own from what Login
			// stored.
			TestPhone.Start(clearSaved: false);
			Assert.True(getLoginInfo.IsLogin);
			Assert.Equal("13800000000", App.Instance.game_account.mobile);
			Assert.Equal("测试用户", UserCenter.UserInfo.Nickname);
			getLoginInfo.Logout();
			Assert.False(getLoginInfo.IsLogin);
			// Logout empties the stored account to "", not null.
			Assert.Equal("", getLoginInfo.Login_Account);

			// A default Start clears saved data, so the earlier login does not come back.
			TestPhone.Start();
			Assert.False(getLoginInfo.IsLogin);
		}

		[Fact]
		public void LoginReportsEmptyFieldsAndServerRefusalAndOpensOtherScreens()
		{
			TestPhone.Start();
			TestPhone.Do("open LoginViewController");
			// Each refusal has its own toast: empty mobile, empty password, then the server's
			// wrong-password and unregistered-number replies, which need a wait for the round
			// trip.
			Assert.Contains("[toast] 手机号状况为空", TestPhone.Do("tap btnLogin"));
			Assert.Contains("[toast] 密码为空", TestPhone.Do("type tfdMobile 13800000000", "tap btnLogin"));
			Assert.Contains("[toast] ResultCode:0 Desc=密码错误", TestPhone.Do("type tfdPassword 999", "tap btnLogin", "wait 800"));
			Assert.Contains("[toast] ResultCode:0 Desc=手机号未注册", TestPhone.Do("type tfdMobile 13900000009", "tap btnLogin", "wait 800"));
			// Failed logins leave no user id on the app's account.
			Assert.Null(App.Instance.game_account.user_id);
			Assert.Contains("[push] RegisterViewController", TestPhone.Do("tap btnRegister"));
			// back returns to the login screen so the second button can be tapped.
			Assert.Contains("[push] ForgetPasswordViewController", TestPhone.Do("back", "tap btnForgetPassword"));
		}

		[Fact]
		public void ForgetPasswordChecksTheCodeSavesTheNewPasswordAndCountsDown()
		{
			TestPhone.Start();
			// The longer wait covers the server round trip that sends the code and starts the
			// countdown.
			var code = Sms("open ForgetPasswordViewController", "type tfdMobile 13800000000", "tap btnNext1", "wait 1500");
			// The countdown starts at 60 seconds and is written into the button title.
			Assert.Contains("btnReGetVerifyCode \"重新获取(60)秒\"", TestPhone.Screen());
			// The button is found by its title prefix among the top view's direct subviews; it
			// must be disabled while counting down.
			Assert.False(((UIButton)Phone.Top.View.Subviews.First(v => v is UIButton b && b.CurrentTitle != null && b.CurrentTitle.StartsWith("重新获取"))).Enabled);
			// The server refuses a wrong code, and the following login shows the password was not
			// changed.
			Assert.Contains("[toast] 验证码错误", TestPhone.Do("type tfdVerifyCode 000000", "type tfdPassword newpass1", "tap btnSaveNewPassword", "wait 800"));
			Assert.False(ServerLogin("13800000000", "newpass1"));
			// Even with the right code, a 5-character password fails the 6-16 rule locally, before
			// any request.
			Assert.Contains("[toast] 默认密码长度应为6-16个字符。", TestPhone.Do("type tfdVerifyCode " + code, "type tfdPassword 12345", "tap btnSaveNewPassword"));
			Assert.Contains("[pop] ForgetPasswordViewController", TestPhone.Do("type tfdPassword newpass1", "tap btnSaveNewPassword", "wait 800"));
			Assert.True(ServerLogin("13800000000", "newpass1"));
			// Resetting the password pops the screen without logging in.
			Assert.False(getLoginInfo.IsLogin);

			// 61.5 seconds outlasts the 60-second countdown, so the title returns to its plain
			// text.
			TestPhone.Do("open ForgetPasswordViewController", "type tfdMobile 13800000000", "tap btnNext1", "wait 61500");
			Assert.Contains("btnReGetVerifyCode \"重新获取\"", TestPhone.Screen());
		}

		[Fact]
		public void ChangePasswordSavesOnTheServer()
		{
			TestPhone.Start();
			TestPhone.Login();
			// A logged-in user requests the code from the edit screen without typing a mobile.
			var code = Sms("open EditPasswordViewController", "tap btnReGetVerifyCode", "wait 500");
			// Eleven digits break the at-most-10-digit rule, checked before any request.
			Assert.Contains("[toast] 游戏密码须为数字不超过10位", TestPhone.Do("type tfdPassword 12345678901", "tap btnSaveNewPassword"));
			// No code has been typed yet, so the server refuses.
			Assert.Contains("[toast] ResultCode:0 Desc=验证码错误或登录已失效", TestPhone.Do("type tfdPassword 777777", "tap btnSaveNewPassword", "wait 800"));
			Assert.Contains("[alert] 提醒 | 您修改密码成功，重新登录？ | 确定, 取消", TestPhone.Do("type tfdVerifyCode " + code, "tap btnSaveNewPassword", "wait 800"));
			// alert 0 accepts the re-login prompt and closes the screen.
			Assert.Contains("[pop] EditPasswordViewController", TestPhone.Do("alert 0"));
			// Both logins are needed: the new password works and the old one no longer does.
			Assert.True(ServerLogin("13800000000", "777777"));
			Assert.False(ServerLogin("13800000000", "123456"));
		}

		[Fact]
		public void NicknameAndSexAreSavedOnTheServerAndShown()
		{
			TestPhone.Start();
			TestPhone.Login();
			// Tapping the nickname row raises an alert first; alert 0 confirms and opens the edit
			// screen filled with the current nickname.
			TestPhone.Do("open AccountInfoViewController", "tap vEditNickName");
			Assert.Contains("[push] EditNickNameViewController", TestPhone.Do("alert 0"));
			Assert.Contains("tfdNickName \"测试用户\"", TestPhone.Screen());
			// A blank nickname is refused locally.
			Assert.Contains("[toast] 请输入昵称。", TestPhone.Do("type tfdNickName  ", "tap btnPost"));
			// 17 characters exceed the 16 limit.
			Assert.Contains("[toast] 昵称最大支持16个字符。", TestPhone.Do("type tfdNickName 12345678901234567", "tap btnPost"));
			Assert.Contains("[pop] EditNickNameViewController", TestPhone.Do("type tfdNickName alice", "tap btnPost", "wait 800"));
			Assert.Contains("lNickNameValue \"alice\"", TestPhone.Screen());

			TestPhone.Do("tap vEditSex", "alert 0");
			// On entry the men option carries the selected image.
			Assert.Contains("imvMen \"\" image=shoucang_on", TestPhone.Screen());
			Assert.Contains("[pop] EditSexViewController", TestPhone.Do("tap vWoMen", "tap btnPost", "wait 800"));
			// The choice shows on the account screen and is kept in UserCenter.
			Assert.Contains("lSexValue \"女\"", TestPhone.Screen());
			Assert.Equal("女", UserCenter.UserInfo.Sex);

			// With the sex cleared in UserCenter the screen opens with nothing chosen, so posting
			// is refused.
			UserCenter.UserInfo.Sex = "";
			Assert.Contains("[toast] 请选择性别。", TestPhone.Do("open EditSexViewController", "tap btnPost"));
		}

		[Fact]
		public void AccountInfoUploadsThePortraitAndLogsOut()
		{
			TestPhone.Start();
			TestPhone.Login();
			TestPhone.Do("open AccountInfoViewController", "tap btnUploadHeadPortrait");
			// Picking a bundled image uploads it, and success updates account_portrait.
			Assert.Contains("[toast] 头像修改成功", TestPhone.Do("pick shoucang_on", "wait 800"));
			var url = App.Instance.game_account.account_portrait;
			// The server names the file after the user id, 1001.
			Assert.EndsWith("/portrait/1001.jpg", url);
			// Byte-for-byte check: the server holds exactly the JPEG encoding of the picked image.
			Assert.Equal(UIImage.FromBundle("shoucang_on").AsJPEG().ToArray(), new HttpClient().GetByteArrayAsync(url).Result);
			// With the server down a second upload fails and leaves the saved portrait URL as it
			// was.
			TestPhone.StopServer();
			TestPhone.Do("tap btnUploadHeadPortrait", "pick shoucang_on", "wait 800");
			Assert.Equal(url, App.Instance.game_account.account_portrait);

			// The logout alert offers confirm first and continue second; alert 1 keeps the
			// account.
			Assert.Contains("[alert] 提示 | 确认本机帐号退出返回初始账号页? | 确认注销, 继续使用", TestPhone.Do("tap btnLogOut"));
			TestPhone.Do("alert 1");
			Assert.NotNull(App.Instance.game_account);
			// alert 0 logs out: the account object is dropped, the saved account emptied and the
			// login state cleared.
			Assert.Contains("[pop] AccountInfoViewController", TestPhone.Do("tap btnLogOut", "alert 0"));
			Assert.Null(App.Instance.game_account);
			Assert.Equal("", new AccountConfig().ReadAccountAccount());
			Assert.False(getLoginInfo.IsLogin);
		}
	}
}
