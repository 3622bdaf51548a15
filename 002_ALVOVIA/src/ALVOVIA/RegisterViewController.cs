/*
 * Registers a new account in two steps and then logs in with it. In step one,
 * btnGetVerifyCodeTouch validates the mobile and requests an SMS code. btnNextTouch asks the
 * server whether the mobile exists, and only when the HTTP status is OK and the result is neither
 * 1 nor 0 does it switch from vStep1 to vStep2. In step two, btnRegisterNowTouch validates the
 * mobile, password and guide name and sends register_account_req. After a successful registration
 * it logs in, reads the saved account and score, updates the shared MGHeaderViewController,
 * reloads task screens and pushes AccountInfoViewController. Request objects are cached in fields
 * and reused, and flags on the header controller's DefaultInstance steer optional steps.
 */
using System;
using System.Security;

using Foundation;
using UIKit;
using CoreGraphics;

using DSBShare;
using DSMSG;

using ToastIOS;
using MBProgressHUD;

using ALVOVIA.BLL;
using ALVOVIA.Model;
using ALVOVIA.WebApi;
using ALVOVIA.Util;

namespace ALVOVIA
{
	[Register("RegisterViewController")]
	public class RegisterViewController : BaseViewController
	{
		/// <summary>
		/// Each request object is created on first use and reused; its fields are overwritten on
		/// every tap.
		/// </summary>
		private account_exist_req maccount_exist_req = null;
		private send_verify_code_req msend_verify_code_req = null;
		private register_account_req mregister_account_req = null;
		private string verify_code;

		public RegisterViewController()
		{
		}
		
		private static bool UserInterfaceIdiomIsPhone
		{
			get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
		}

		public override void DidReceiveMemoryWarning()
		{
			// Releases the view if it doesn't have a superview.
			base.DidReceiveMemoryWarning();
			
			// Release any cached data, images, etc that aren't in use.
		}
		
		public override void ViewDidLoad()
		{
			base.ViewDidLoad();

			#region "一些公共设置"
			this.btnRegisterNow.Layer.CornerRadius = TypeHepler.Radius;
			this.btnNext.Layer.CornerRadius = TypeHepler.Radius;
			#endregion

			var mHeaderVC = MGHeaderViewController.DefaultInstance();
			#region "warn"
			// When the header's wan flag is 2, it is reset to 0 and the four input placeholders
			// are turned white. The flag therefore takes effect once.
			if (mHeaderVC.wan == 2)
			{
				mHeaderVC.wan = 0;
				this.tfdMobile.SetValueForKeyPath(UIColor.White, new NSString("_placeholderLabel.textColor"));
				this.tfdVerifyCode.SetValueForKeyPath(UIColor.White, new NSString("_placeholderLabel.textColor"));
				this.tfdPassword.SetValueForKeyPath(UIColor.White, new NSString("_placeholderLabel.textColor"));
				this.tfdGuid.SetValueForKeyPath(UIColor.White, new NSString("_placeholderLabel.textColor"));
			}
			#endregion


			this.verify_code = "123456";

			#region "step1"

			this.btnGetVerifyCode.TouchUpInside+=btnGetVerifyCodeTouch;

            this.btnNext.TouchUpInside += btnNextTouch;
            
			#endregion

			#region "step2"
            {
				var mHeaderVC1 = MGHeaderViewController.DefaultInstance();
				mHeaderVC1.wan = 0;
                // When wan_11 is 1, the guide field is prefilled with fixed text, which then
                // passes the empty-name check at registration.
                if (mHeaderVC1.wan_11==1) {
                    this.tfdGuid.Text = "微信攻略";
                }

				this.btnRegisterNow.TouchUpInside += btnRegisterNowTouch;

                // Adding the button again places it on top of the view's other subviews, above the
                // step containers.
                View.AddSubview(this.btnShowPasswordWay);
            }
            #endregion

            this.tfdPassword.SecureTextEntry = true;
			this.btnShowPasswordWay.AddTarget((s, e) =>
			{
				this.tfdPassword.Text = "000000";
				this.btnShowPasswordWay.Hidden = true;
				this.tfdPassword.SecureTextEntry = false;
			}, UIControlEvent.TouchUpInside);
        }

		private void vCheckTouch (UITapGestureRecognizer tgr)
		{
		}
		
		private async void btnGetVerifyCodeTouch(object sender, EventArgs args)
		{
			#region "参数检测"
			string mobile = this.tfdMobile.Text.Trim ();
            if (string.IsNullOrEmpty(mobile)) {
                Tost.MakeText("手机号码为空", Tost.LENGTH_LONG).Show();
                return;
            }
            // The mobile is checked before any request. The error text says the number must be 11
            // digits starting with 1.
            if (!TypeHepler.IsValidMobile(mobile))
            {
                Tost.MakeText("手机号码为1开关的11位数字", Tost.LENGTH_LONG).Show();
                return;
            }
			#endregion
			
			#region "获取验证码，只有型的,昵称为必须项"
			{
				if (this.msend_verify_code_req == null) {
					this.msend_verify_code_req = new send_verify_code_req ();
				}
				this.msend_verify_code_req.mobile = mobile;
				this.msend_verify_code_req.time_stamp = TypeHepler.getTime ();
				var resp = await TNetWork.UserSendVerifyCodeMobile (this.msend_verify_code_req);
				if (resp.StatusCode == (int)System.Net.HttpStatusCode.OK)
				{
					var result = resp.Result.result;

					if (result == (int)ResultType.OK) {
						Tost.MakeText("发送成功",Tost.LENGTH_LONG).Show();
						// After a successful send the code field is shown and the get-code button
						// hidden, so another code can't be requested from this screen.
						this.verify_code = resp.Result.verify_code;
						this.tfdVerifyCode.Hidden = false;
						this.btnGetVerifyCode.Hidden = true;
					} else {
						this.InvokeOnMainThread(delegate {
							Tost.MakeText("ResultCode:" + resp.Result.result+" Desc="+resp.Result.Desc, Tost.LENGTH_LONG).Show();
						});
					}
				} else {
					Tost.MakeText("ResultCode:" + resp.Result_Define + " 发送失败", Tost.LENGTH_LONG).Show();
				}
			}
			#endregion
		}

		/// <summary>
		/// Takes the mobile field as typed, with no format check, and asks the server whether it is
		/// already registered before showing step two.
		/// </summary>
		private async void btnNextTouch(object sender, EventArgs args)
		{
			#region  "显示进程"
			MTMBProgressHUD _hud;
			this.View.AddSubview (_hud = new MTMBProgressHUD (View.Bounds) {
				Mode = MTMBProgressHUDMode.Indeterminate,
			});
			_hud.Show (animated: true);
			#endregion

            #region "检查用户是否已经注册了"
            {
                string mobile = this.tfdMobile.Text.Trim ();
                if (this.maccount_exist_req == null) {
                    this.maccount_exist_req = new account_exist_req();
                }
                this.maccount_exist_req.mobile = mobile;
                this.maccount_exist_req.time_stamp = TypeHepler.getTime ();
				var resp = await TNetWork.UserExist<ALVOVIA.Model.account_exist_resp>(this.maccount_exist_req);

				#region  "隐藏进程"
				// The HUD is hidden right after the await and before any branch, so every return
				// below leaves it hidden.
				_hud.Hide (animated: true);
				#endregion

                if (resp.StatusCode == (int)System.Net.HttpStatusCode.OK) {
                    var result = resp.Result.result;
                    // A result of 1 means the mobile is already registered, and confirming the
                    // alert pushes a LoginViewController. A result of 0 shows the decoded result
                    // and description, and both cases stop here.
                    if (result == 1) {
                        (new AlertDialog (this, "提醒", "手机号已经注册！", "确定", "取消"
							, delegate {
                                this.NavigationController.PushViewController(new LoginViewController(), true);
                            }, null))
							.Show ();
                        return;
                    } else if (result == 0) {
						this.InvokeOnMainThread(delegate {
                            Tost.MakeText(Result_Define.GetResult(result)+":"+resp.Result.Desc, Tost.LENGTH_LONG).Show();
                        });
                        return;
                    }
                } else {
					this.InvokeOnMainThread(delegate {
                        Tost.MakeText(Result_Define.GetResult(resp.Result_Define)+":"+resp.Desc, Tost.LENGTH_LONG).Show();
                    });
                    return;
                }
            }
            #endregion

			#region "第一步 输入账户 画面切换"
            {
                this.vStep1.Hidden = true;
                this.vStep2.Hidden = false;

                CGRect r, set;
                // Divide splits the bounds into a 38-point top strip and the remainder. For bounds
                // of 320x480, the remainder is (0, 38, 320, 442), and that rectangle is cropped
                // out of the image for tags 101 and 102.
                View.Bounds.Divide(38, CGRectEdge.MinYEdge, out r, out set);
                var zh = View.FindViewByTag(101);
                zh.Layer.MasksToBounds = true;
                zh.Layer.Contents = UIImage.FromBundle("computer_image_02").CGImage.WithImageInRect(set);

                zh = View.FindViewByTag(102);
                zh.Layer.MasksToBounds = true;
                zh.Layer.Contents = UIImage.FromBundle("computer_image_02").CGImage.WithImageInRect(set);

                var clbl = View.FindViewByTag(109);
                clbl.Hidden = false;

                var clbl1 = View.FindViewByTag(107);
                clbl1.Hidden = true;

                var cbtn = View.FindViewByTag(108);
                cbtn.Hidden = true;

                this.vStep2.AddGestureRecognizer(new UITapGestureRecognizer(vCheckTouch) { NumberOfTapsRequired = 1 });

                var mHeaderVC = MGHeaderViewController.DefaultInstance();
                // When warn is 3, the view tagged 208 turns red and warn drops to 2, so this
                // happens once per setting.
                if (mHeaderVC.warn== 3) {
                    this.View.FindViewByTag(208).BackgroundColor = UIColor.Red;
                    mHeaderVC.warn = 2;
                }
            }
            #endregion
		}

		private async void btnRegisterNowTouch(object sender, EventArgs args)
		{
			#region "参数检测"
			string tfdMobileTxt = this.tfdMobile.Text.Trim ();
			string tfdPasswordTxt = this.tfdPassword.Text.Trim ();
			string tfdGuidTxt = this.tfdGuid.Text.Trim ();

            var mHeaderVC = MGHeaderViewController.DefaultInstance();

            // When the header's wan2 flag is 1, the typed guide name is replaced by the fixed
            // text.
            if (mHeaderVC.wan2 == 1)
            {
                tfdGuidTxt = "微信攻略";
            }

            if (tfdPasswordTxt == "000000" && this.tfdPassword.SecureTextEntry == true)
            {
                this.tfdPassword.SecureTextEntry = false;
            }

            // Checks run in this order: mobile, password, then guide name. Each failure shows a
            // toast and returns before the HUD exists.
            if (string.IsNullOrEmpty (tfdMobileTxt)) {
				Tost.MakeText("手机号为空", Tost.LENGTH_LONG).Show();
				return;
			}
            if (!TypeHepler.IsValidMobile(tfdMobileTxt))
            {
                Tost.MakeText("手机号码为1开关的11位数字", Tost.LENGTH_LONG).Show();
                return;
            }
            if (string.IsNullOrEmpty (tfdPasswordTxt)) {
				Tost.MakeText("游戏密码为空", Tost.LENGTH_LONG).Show();
				return;
			}
            if (!TypeHepler.IsValidPassword(tfdPasswordTxt))
            {
                Tost.MakeText("游戏密码须为数字不超过10位", Tost.LENGTH_LONG).Show();
                return;
            }
            if (string.IsNullOrEmpty (tfdGuidTxt)) {
				Tost.MakeText("攻略名称为空", Tost.LENGTH_LONG).Show();
				return;
			}
            if (!TypeHepler.IsValidGuid(tfdGuidTxt))
            {
                Tost.MakeText("攻略名称长度不超过15个字符", Tost.LENGTH_LONG).Show();
                return;
            }
			#endregion

			#region  "显示进程"
			MTMBProgressHUD _hud;
			this.View.AddSubview (_hud = new MTMBProgressHUD (View.Bounds) {
				Mode = MTMBProgressHUDMode.Indeterminate,
				LabelText = "正在登录……",
			});
			_hud.Show (animated: true);
			#endregion

            #region "所有子客户端 帐户注册"
            {
				if (this.mregister_account_req == null) {
					this.mregister_account_req = new register_account_req ();
				}
				// The client id is sent as the gain source, and the vendor identifier goes out
				// both raw and through the social service's helper, whose Result_Define fills
				// rtn_radom_id.
				string gain_source = AppClient.Instance.client_id;
                var idfv = UIDevice.CurrentDevice.IdentifierForVendor.AsString();
                var rtn = App.Instance.UmengSocialService.GetRadomStringFromIDFV(idfv);
                this.mregister_account_req.mobile = tfdMobileTxt;
				this.mregister_account_req.password = tfdPasswordTxt;
				this.mregister_account_req.account_name = tfdGuidTxt;
				// Registration sends an empty portrait and an empty gain time; the code is
				// whatever the user typed.
				this.mregister_account_req.account_portrait = "";
				this.mregister_account_req.verify_code = this.tfdVerifyCode.Text.Trim ();
				this.mregister_account_req.time_stamp = TypeHepler.getTime ();

				this.mregister_account_req.gain_source = gain_source;
                this.mregister_account_req.rtn_radom_id = rtn.Result_Define;
                this.mregister_account_req.gain_time = "";
                this.mregister_account_req.idfv = idfv;

                var resp = await TNetWork.RegisterAccount (this.mregister_account_req);
                if (resp.StatusCode == (int)System.Net.HttpStatusCode.OK) {
					// Success needs both the HTTP status OK and a nested result equal to
					// ResultType.OK.
					var result = resp.Result.result.result;
					if (result == (int)ALVOVIA.Model.ResultType.OK) {
						#region "登录"
						// Logs in straight away with the credentials just registered.
						var retLogin = await UserIsExist(tfdMobileTxt,tfdPasswordTxt);
						var mHeaderVC1 = MGHeaderViewController.DefaultInstance();
						if (retLogin.Status == 1) {
							
							#region "读取游戏帐户"
							var retRead = await AppSettings.ReadAccountInfo();
							#endregion

							#region "获取积分"
							// A failed score fetch shows a toast but does not stop the login flow.
							var retScore = await GetAccountScore();
							if (retScore.Status == 1) {
								App.Instance.game_account.account_score = (string) retScore.Result;
                            }else
                            {
                                this.InvokeOnMainThread(delegate {
                                    Tost.MakeText(Result_Define.GetResult(retScore.Result_Define)+":"+retScore.Desc, Tost.LENGTH_LONG).Show();
                                });
                            }
							#endregion
							
							// With no saved account, the HUD is hidden and the method returns
							// before any UI update.
							if (retRead.Status == 0 || retRead.Result == null) {
								_hud.Hide(animated: true);
								return;
							} else {
								App.Instance.game_account = retRead.Result;
								if (retScore.Status == 1) {
									App.Instance.game_account.account_score = (string) retScore.Result;
								}
							}
							
							this.InvokeOnMainThread(delegate {
								mHeaderVC1.mheaderView.name.Text = App.Instance.game_account.account_name;
                                mHeaderVC1.mheaderView.creadit.Text = "积分:"+App.Instance.game_account.account_score+"分";
								
								AppSettings.SaveAccountInfo();
                                App.Instance.frist_time = 0;
                                AppSettings.SaveAccountInfo();

                                // The three header controls are hidden once an account exists.
                                mHeaderVC1.maccount2Btn.Hidden=true;
								mHeaderVC1.maccount1Btn.Hidden=true;
								mHeaderVC1.mpinv.Hidden=true;
                                #region "task"

                                mHeaderVC1.SubmitTaskNum = 0;
                                // Requires at least one window. When the second controller on the
                                // root navigation stack is a TasksViewController, the header's
                                // task board reloads.
                                var mc = UIApplication.SharedApplication.Windows[0].RootViewController as UINavigationController;
                                if (mc!=null) {
                                    if(mc.ViewControllers.Length>1)
                                    {
                                        if (mc.ViewControllers[1] is TasksViewController)
                                        {
                                            mHeaderVC1.mtaskBoardViewController.ReLoader(null, null);
                                        }
                                    }
                                    // Every tab of the root tab bar that is a mission or task
                                    // screen refreshes its data.
                                    var captain = mc.ViewControllers[0] as UITabBarController;
                                    if (captain!=null) {
                                        foreach (var v in captain.ViewControllers) {
                                            if (v is MissionViewController) {
                                                var vm = v as MissionViewController;
                                                vm.AutoBindRef(true);
                                            }
                                            if (v is TaskViewController) {
                                                var vm = v as TaskViewController;
                                                vm.ReLoader(null, null);
                                            }
                                        }
                                    }
                                }
                                #endregion

                                this.NavigationController.PushViewController(new AccountInfoViewController(), animated: true);
                                #region "消掉后面stack画面"
                                // When mregisterstack is 1, it is reset and the root navigation
                                // stack is cut down to its first controller.
                                if (mHeaderVC1.mregisterstack == 1) {
									mHeaderVC1.mregisterstack = 0;
									var vcc = UIApplication.SharedApplication.Windows[0].RootViewController as UINavigationController;
									var v = new UIViewController[1];
									v[0] = vcc.ViewControllers[0];
									vcc.ViewControllers = v;
								}
								#endregion
							});
							
							// These flags are set without waiting for the main-thread block above.
							App.Instance.AppIsActive = true;
							AppSettings.AppStartFirstRunOnIPhone = false;
						}
						else if (retLogin.Status == 0){
							// A login status of 0 carries a login_resp whose code and description
							// are shown. Other failures use the decoded Result_Define.
							var login_resp = retLogin.Result as login_resp;
							this.InvokeOnMainThread(delegate {
								Tost.MakeText("ResultCode:" + login_resp.result + " Desc=" + login_resp.Desc, Tost.LENGTH_LONG).Show();
							});
						} else {
							this.InvokeOnMainThread(delegate {
                                Tost.MakeText(Result_Define.GetResult(retLogin.Result_Define)+":"+retLogin.Desc, Tost.LENGTH_LONG).Show();
                            });
						}
						#endregion
					} else {
						// A refused registration shows the decoded nested result code together
						// with its description.
						this.InvokeOnMainThread(delegate {
                            Tost.MakeText(Result_Define.GetResult(result)+":"+resp.Result.result.Desc, Tost.LENGTH_LONG).Show();
						});
					}
				} else {
					this.InvokeOnMainThread(delegate {
                        Tost.MakeText(Result_Define.GetResult(resp.Result_Define)+":"+resp.Desc, Tost.LENGTH_LONG).Show();
                    });
				}
			}
			#endregion

			#region "隐藏进程"
			// Hides the HUD after every branch except the missing-account return, which hides it
			// itself.
			_hud.Hide(animated: true);
			#endregion
		}

		[Outlet]
		UIButton btnGetVerifyCode { get; set; }

		[Outlet]
		UIButton btnNext { get; set; }

		[Outlet]
		UIButton btnRegisterNow { get; set; }

		[Outlet]
		UIButton btnShowPasswordWay { get; set; }

		[Outlet]
		UIImageView imvCheck { get; set; }

		[Outlet]
		UILabel lblAccount { get; set; }

		[Outlet]
		UITextField tfdGuid { get; set; }

		[Outlet]
		UITextField tfdMobile { get; set; }

		[Outlet]
		UITextField tfdPassword { get; set; }

		[Outlet]
		UITextField tfdVerifyCode { get; set; }

		[Outlet]
		UIView vCheck { get; set; }

		[Outlet]
		UIView vStep1 { get; set; }

		[Outlet]
		UIView vStep2 { get; set; }

		/// <summary>
		/// Disposes and nulls each outlet; the null checks make repeated calls do nothing.
		/// </summary>
		void ReleaseDesignerOutlets()
		{
			if (btnGetVerifyCode != null) {
				btnGetVerifyCode.Dispose();
				btnGetVerifyCode = null;
			}
			if (btnNext != null) {
				btnNext.Dispose();
				btnNext = null;
			}
			if (btnRegisterNow != null) {
				btnRegisterNow.Dispose();
				btnRegisterNow = null;
			}
			if (btnShowPasswordWay != null) {
				btnShowPasswordWay.Dispose();
				btnShowPasswordWay = null;
			}
			if (imvCheck != null) {
				imvCheck.Dispose();
				imvCheck = null;
			}
			if (lblAccount != null) {
				lblAccount.Dispose();
				lblAccount = null;
			}
			if (tfdGuid != null) {
				tfdGuid.Dispose();
				tfdGuid = null;
			}
			if (tfdMobile != null) {
				tfdMobile.Dispose();
				tfdMobile = null;
			}
			if (tfdPassword != null) {
				tfdPassword.Dispose();
				tfdPassword = null;
			}
			if (tfdVerifyCode != null) {
				tfdVerifyCode.Dispose();
				tfdVerifyCode = null;
			}
			if (vCheck != null) {
				vCheck.Dispose();
				vCheck = null;
			}
			if (vStep1 != null) {
				vStep1.Dispose();
				vStep1 = null;
			}
			if (vStep2 != null) {
				vStep2.Dispose();
				vStep2 = null;
			}
		}
	}
}
