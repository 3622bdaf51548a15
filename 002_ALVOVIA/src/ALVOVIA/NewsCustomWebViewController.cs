/*
 * Shows one news article in a web view, with a black score header, a font-size menu and share,
 * comment and message actions. ViewDidLoad fetches the article when the caller set both article_id
 * and type, loads its URL, and only then calls initData; initData builds the header, coin images,
 * font menu, progress handling and tap handlers. Without those values, initData runs at once. Each
 * appearance and disappearance unregisters every IJsApi from JsBridgeViewController.Container, and
 * the first appearance calls Bind, which subscribes to axon.active.* events raised by the page's
 * JavaScript. Those handlers store font size choices in FontStyleHeper, save pictures or open the
 * gallery, and report score events before animating coins and refreshing the score label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

using Foundation;
using UIKit;

using CoreGraphics;
using CoreAnimation;

using cdeutsch;
using System.Threading.Tasks;
using ALVOVIA.Common;
using ALVOVIA.BLL.WiFi;
using Newtonsoft.Json;
using ALVOVIA.WebApi;
using ALVOVIA.Model;
using ToastIOS;

using SDWebImage;


namespace ALVOVIA
{
using AssetsLibrary;
using MBProgressHUD;

	/// <summary>
	/// 自定义新闻显示页面
	/// </summary>
	[Register("NewsCustomWebViewController")]
	public partial class NewsCustomWebViewController : BaseViewController
	{
		/// <summary>
		/// The article returned by the info request; it stays null until a successful response, and
		/// the comment, message, gallery and picture-save actions all read it.
		/// </summary>
		ALVOVIA.Model.format_article_info_resp article = null;
		/// <summary>
		/// Set by the presenting code before the view loads; ViewDidLoad fetches the article only
		/// when this and type are both non-null.
		/// </summary>
		public string article_id = null;
		public string type = null;
		/// <summary>
		/// Kept after ViewDidLoad so vWebErrorTouch can send the same request again.
		/// </summary>
		ALVOVIA.Model.format_article_info_req req = null;
		#region "私有变量"

		//加载进度
		nfloat progressValue = 0;
		/// <summary>
		/// Driven by progressMethod and the load-finished animation; closeProgress removes it from
		/// its superview and sets this field to null.
		/// </summary>
		UIProgressView progressView;

		//自定义积分页面层
		UIView vGold;
		/// <summary>
		/// The eight coin images, filled in initGold in the order imvGold1 to imvGold8 and moved
		/// together by the addGold animation.
		/// </summary>
		public List<UIImageView> imvGolds;
		public List<NSTimer> myTimer;
		/// <summary>
		/// Static, so one flag is shared by every instance: the addGold success path sets it and
		/// ViewWillDisappear clears it.
		/// </summary>
		public static bool myTimerStatus = false;
		/// <summary>
		/// 一组图片
		/// </summary>
		UIImageView imvGold1;
		UIImageView imvGold2;
		UIImageView imvGold3;
		UIImageView imvGold4;
		UIImageView imvGold5;
		UIImageView imvGold6;
		UIImageView imvGold7;
		UIImageView imvGold8;
		/// <summary>
		/// 显示积分数值的GoldLabel
		/// </summary>
		UILabel lblGold;
		/// <summary>
		/// 增加积分
		/// </summary>
		UILabel lblAddGold;

		// Each page binds its own handlers once. A bound handler hears the events of every page, so it acts
		// only while its own page is on screen.
		bool JsBridgeEventRegisterFlag = false;

		/// <summary>
		/// Styled and highlighted by InitFontMenu, and disposed in DidMoveToParentViewController
		/// when the page leaves its parent.
		/// </summary>
		UIView viewFontMenu;
		#endregion

		/// <summary>
		/// 访问历史记录
		/// </summary>
		public static List<string> ViewHistory = null;


		/// <summary>
		/// 判断网络连接
		/// </summary>
		private static bool UserInterfaceIdiomIsPhone { get { return WifiManager.CurrentNetworkStatus != NetworkStatus.NotReachable; } }

        /// <summary>
        /// 视图载入
        /// </summary>
		public override void ViewDidLoad()
        {
			
			this.setTitle("资讯详情页");
			// Both values are needed to build the request; with either missing, the page skips the
			// fetch and sets itself up straight away.
			if (article_id != null && type!=null){
				req = new format_article_info_req();
				req.channel = "news";
				req.article_id = this.article_id;
				req.type=this.type;
				// Reads UserHelper.Instance.User, so a user object must exist before this page
				// loads.
				req.uid = ALVOVIA.Common.UserHelper.Instance.User.uid;
				ALVOVIA.WebApi.AppWebRequest.GetWebInfo(req,format_article_info_resp.Execute,(resp) =>
				{
					// Code 1 is the success case here; any other code shows resp.msg instead.
					if (resp.code == 1) 
					{
						this.article = resp.data;
						// The page loads the URL taken from the response, and on this path
						// initData runs only once the article is known.
						this.webView.LoadRequest(new NSUrlRequest(new NSUrl(this.article.url)));
						this.initData ();
					}

					else
					{
						// Failure path: a text-only HUD covering the view shows the message, and a
						// three-second timer hides it. initData is not called, so the header, font
						// menu and tap handlers are not set up.
						MBProgressHUD HUD;
						HUD = new MBProgressHUD (this.View);

						this.View.AddSubview (HUD);

						HUD.Mode = MBProgressHUDMode.Text;
						HUD.LabelText = resp.msg;
						HUD.Frame = View.Bounds;
						HUD.Show (true);

						//指定时间后执行所选方法
						NSTimer.CreateScheduledTimer (3, (obj2) =>
							{
								HUD.Hide(true);
							});

					}
				});
			}else{
				this.initData ();
			}
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <returns></returns>
        async private void initData()
		{
			
			
			// A full-width header 40 points tall; it must exist before initGold, which attaches
			// its tap recognizer to it.
			this.vGold = new UIView (new CGRect (0,0,UIScreen.MainScreen.Bounds.Width,40));
			vGold.BackgroundColor=UIColor.Black;
			this.ShowHeaderExView (vGold);
			
			this.initGold ();
			this.InitFontMenu ();

            // 设置 webview 控件属性
            #region "设置 webview 控件属性"

			webView.LoadStarted += delegate {
				// Each new load restarts the simulated progress from zero.
				progressValue = 0.0f;
			};

			webView.LoadFinished += delegate {
				// Stops the ticking progressMethod timer so it cannot overwrite the final value
				// set below.
				progressTimer.Invalidate();
				UIView.Animate(0.3f, delegate {
					progressValue = 1.0f;
					progressView.Progress = (float)progressValue; // Got wait for the timer's next fire

				}, delegate {
					// After the 0.3-second animation the bar is hidden and reset to zero for the
					// next load.
					progressView.Hidden = true;
					progressView.Progress = 0.0f;
				});

                UIView.Animate(0.3f, delegate
                {
                    progressValue = 1.0f;
                    progressView.Progress = (float)progressValue; // Got wait for the timer's next fire

                }, delegate
                {
                    progressView.Hidden = true;
                    progressView.Progress = 0.0f;
                });
            };
			#endregion


			// 返回按钮点击事件
			this.vBack.AddGestureRecognizer (new UITapGestureRecognizer (vBackTouch));

			// 分享按钮点击事件
			this.vShare.AddGestureRecognizer (new UITapGestureRecognizer (vShareTouch));

			// 写评论，点击事件
			vLeaveMessageTouch(null);

			// 查看评论，点击事件
			vCommentTouch(null);
		}


		/// <summary>
		/// 页面将要显示，axon.active.init、axon.active.viewarticle、axon.active.adclick、axon.active.addGold
		/// </summary>
		/// <param name="animated"></param>
		public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);

            // 打开滚动控件
            webView.ScrollView.ScrollEnabled = true;

			// The IJsApi instances are first copied into an array sized by GetCount, so the
			// Unregister loop below walks the copy rather than the container's own sequence;
			// GetCount must match the number of instances returned or the index runs past the
			// array.
			var count = JsBridgeViewController.Container.GetCount<IJsApi> ();
			IJsApi [] JsApiArray = new IJsApi[count];

			int index = 0;
			foreach (var jsApi in JsBridgeViewController.Container.GetInstances<IJsApi>()) 
			{
				JsApiArray [index] = jsApi;
				index++;
			}

			// Every registered IJsApi type is removed from the shared container, whichever page
			// registered it.
			foreach (var jsApi in JsApiArray)
				JsBridgeViewController.Container.Unregister (jsApi.GetType());

			// Bind subscribes new handlers each time it runs, so this flag limits it to the first
			// appearance of this instance.
			if (!JsBridgeEventRegisterFlag) 
			{
				JsBridgeEventRegisterFlag = true;
				this.Bind ();
			}

		}

        /// <summary>
        /// 页面将要消失，axon.active.deactivate
        /// </summary>
        /// <param name="animated"></param>
        public override void ViewWillDisappear(bool animated)
		{
			base.ViewWillDisappear (animated);
			webView.ScrollView.ScrollEnabled = false;

			// Clears the flag shared by all instances, not only this page's.
			myTimerStatus = false;

			// Same snapshot-then-unregister sequence as ViewWillAppear, so this page leaves no
			// IJsApi registered when it disappears.
			var count = JsBridgeViewController.Container.GetCount<IJsApi> ();
			IJsApi [] JsApiArray = new IJsApi[count];

			int index = 0;
			foreach (var jsApi in JsBridgeViewController.Container.GetInstances<IJsApi>()) 
			{
				JsApiArray [index] = jsApi;
				index++;
			}

			foreach (var jsApi in JsApiArray)
				JsBridgeViewController.Container.Unregister (jsApi.GetType());
		}

        /// <summary>
        /// 没有可用的内存
        /// </summary>
        public override void DidReceiveMemoryWarning()
        {
            // The page's handlers use the web view until the page has left the navigation stack.
            if (this.ParentViewController == null && this.webView != null)
            {
                // The delegates are cleared before disposal so the released web view keeps no
                // links back to this controller.
                this.webView.ScrollView.Delegate = null;
                this.webView.Delegate = null;
                this.webView.Dispose();
                this.webView = null;
            }
            base.DidReceiveMemoryWarning();
        }

        /// <summary>
        /// 初始化金币
        /// </summary>
        void initGold()
		{
			// GoldHeaderData is cleared here and later walked by changeFontSize, which treats each
			// entry as a UILabel.
			GoldHeaderData.Clear ();
			// Collects the eight outlet images so the animation can treat them as one group; all
			// start hidden until a score is awarded.
			imvGolds = new List<UIImageView> ();
			imvGolds.Add (this.imvGold1);
			imvGolds.Add (this.imvGold2);
			imvGolds.Add (this.imvGold3);
			imvGolds.Add (this.imvGold4);
			imvGolds.Add (this.imvGold5);
			imvGolds.Add (this.imvGold6);
			imvGolds.Add (this.imvGold7);
			imvGolds.Add (this.imvGold8);
			myTimer = new List<NSTimer>();
		
			foreach (var imv in imvGolds) 
			{
				imv.Hidden = true;
			}


			// Tapping the header pushes the score history page onto this navigation controller.
			UITapGestureRecognizer tap = new UITapGestureRecognizer (() => 
				{
					ScoreHistoryIndexController index = this.Storyboard.InstantiateViewController("ScoreHistoryIndexController") as ScoreHistoryIndexController;
					this.NavigationController.PushViewController(index,true);
				});
			
			vGold.AddGestureRecognizer (tap);
			// Shows the score held in UserHelper at setup time; the addGold success path refreshes
			// it.
			lblGold.Text =ALVOVIA.Common.UserHelper.Instance.User.score.ToString();

		}

		/// <summary>
		/// Applies the stored fontSizeAdjust to the article and to the native labels. Worked case:
		/// an adjust of 50 maps to 22px for the page and to step (50+25)/25 = 3, so the bottom
		/// labels get 10+2 = 12 points and the header labels 12+1 = 13 points.
		/// </summary>
		void changeFontSize()
		{
			var viewsToTransition = new List<UIView>(){ 			
				this.vLeaveMessage,	//0
				this.vComment,	//1
				this.vShare//2
			};
			// Keys are the six adjust values the setfontsize handler accepts; any other stored
			// value makes the lookup below throw KeyNotFoundException.
			Dictionary<int, int> fontSizeDict = new Dictionary<int, int>{
				{-25,12},
				{0,15},
				{25,18},
				{50,22},
				{75,25},
				{100,30}
			};
			int fontSizeIndex = 0;
			// A null setting is treated as 0 and written back, so later reads find a stored value.
			if (ALVOVIA.Common.FontStyleHeper.Instance.fontSizeAdjust == null)
			{
				fontSizeIndex = 0;
				ALVOVIA.Common.FontStyleHeper.Instance.fontSizeAdjust = 0;
			}
			else
			{
				fontSizeIndex = ALVOVIA.Common.FontStyleHeper.Instance.fontSizeAdjust.Value;
			}
			int fontSize = fontSizeDict[fontSizeIndex];

			// Sends the size to the page's ALVOVIA_Global_Js.setFontSize function; for an adjust
			// of 0 the script is setFontSize('15px').
			string adjustFontSizeJs = "ALVOVIA_Global_Js.setFontSize('"+fontSize+"px');";
			this.webView.EvaluateJavascript (adjustFontSizeJs);

			// The loop casts each view to UILabel, so these three outlets must be labels at
			// runtime.
			foreach (UILabel lbl in viewsToTransition) 
			{
				int fixFontSize;

				// (adjust+25)/25 maps -25..100 to steps 0..5; steps 3 to 5 all give +2 here.
				switch ((fontSizeIndex + 25) / 25) {
				case 0:
					fixFontSize = -1;
					break;
				case 1:
					fixFontSize = 0;
					break;
				case 2:
					fixFontSize = 1;
					break;
				case 3:
					fixFontSize = 2;
					break;
				case 4:
					fixFontSize = 2;
					break;
				case 5:
					fixFontSize = 2;
					break;
				default:
					fixFontSize = 0;
					break;
				}

				lbl.Font=UIFont.SystemFontOfSize(10+fixFontSize);

			}


			foreach (UILabel lblscore in GoldHeaderData) 
			{
				int fixFontSize;

				// The header labels use a wider scale, where steps 0 to 5 give -2 to +3 around 12
				// points.
				switch ((fontSizeIndex + 25) / 25) {
				case 0:
					fixFontSize = -2;
					break;
				case 1:
					fixFontSize = -1;
					break;
				case 2:
					fixFontSize = 0;
					break;
				case 3:
					fixFontSize = 1;
					break;
				case 4:
					fixFontSize = 2;
					break;
				case 5:
					fixFontSize = 3;
					break;
				default:
					fixFontSize = 0;
					break;
				}
				lblscore.Font=UIFont.SystemFontOfSize(12+fixFontSize);
			}
			// Re-highlights the font menu entry for the new step.
			this.InitFontMenu();
		}

		/// <summary>
		/// Styles the font menu with rounded corners and a black border, then marks the current
		/// size in orange.
		/// </summary>
		void InitFontMenu()
		{
			UIView vFontMenu = this.viewFontMenu;
			vFontMenu.SetRadius (5);
			vFontMenu.SetBorder (1, UIColor.Black);
			// Steps 0 to 5 pick vA1 to vA6; a null setting counts as 0, so step 1 highlights vA2.
			int fontSizeIndex = (ALVOVIA.Common.FontStyleHeper.Instance.fontSizeAdjust.GetValueOrDefault() + 25) / 25;

			var viewsToTransition = new List<UIView>(){ 
				this.vA1,
				this.vA2,
				this.vA3,
				this.vA4,
				this.vA5,
				this.vA6,
			};

			foreach (UIView v in viewsToTransition) 
			{
				v.BackgroundColor = UIColor.White;
			}

			// The step indexes the six-view list, so it relies on fontSizeAdjust being one of the
			// six accepted values.
			UIView vCurrentFontLevel = viewsToTransition [fontSizeIndex];
			vCurrentFontLevel.BackgroundColor = UIColor.Orange;
		}
			

		/// <summary>
		/// Subscribes this page to events raised by its JavaScript through
		/// BindFireEventCustomHandler, and reapplies the saved font size through changeFontSize
		/// while binding. It runs once per instance, guarded by JsBridgeEventRegisterFlag in
		/// ViewWillAppear.
		/// </summary>
		async void Bind()
		{
            // 从 go Native -> axon.active.init:通知客户端完成初始化加载
            {
				AxonActiveInitHandler handler = this.View.BindFireEventCustomHandler<AxonActiveInitHandler> ("axon.active.init");
				
				handler.OnFireEventCustomCallback += (FireEventData arg) => 
				{
					InvokeOnMainThread (() => {
                    });
				};
			}

			// JS调图片下载方法
			{
				// Download event: args carries either an http image URL to save or a picture index
				// to open in the gallery.
				AxonPicasaDownloadHandler handler = this.View.BindFireEventCustomHandler<AxonPicasaDownloadHandler> ("axon.active.download");

				handler.OnFireEventCustomCallback += (FireEventData arg) => 
				{
					if (this.View.Window == null) return;
					InvokeOnMainThread (() => {
						//download pic
						this.PicDownloadEvent(arg);
                    });
				};
			}

			//恢复字号设置
			changeFontSize();

			// SetFontSize
			{
				// Font size event: args is a comma-separated string.
				AxonActiveSetfontsizeHandler handler = this.View.BindFireEventCustomHandler<AxonActiveSetfontsizeHandler> ("axon.active.setfontsize");

				handler.OnFireEventCustomCallback += (FireEventData arg) => 
				{
					if (this.View.Window == null) return;
					// 保存字体大小选择
					{
						// Only entries that exactly match one of these strings count; for
						// StandardStyle =50 the text after the equals sign gives an adjust of 50,
						// and when several entries match, the last one wins.
						List<string> fontSizeArray = new List<string>{ "StandardStyle =-25","StandardStyle =0","StandardStyle =25","StandardStyle =50","StandardStyle =75","StandardStyle =100" };

						string[] arrFontSize= ((string)arg.args).Split (',');

						if (arrFontSize != null) 
						{
							for (int i = 0; i < arrFontSize.Length; i++) 
							{
								if(fontSizeArray.Contains(arrFontSize[i]))
									ALVOVIA.Common.FontStyleHeper.Instance.fontSizeAdjust=Convert.ToInt32(arrFontSize[i].Split('=')[1]);
							}
						}
					}

					// The stored value is applied to the page and the labels on the main thread.
					InvokeOnMainThread (() => {
                        this.changeFontSize();
					});
				};
			}
            // 从 go Native -> axon.active.viewarticle 积分核心接口调用文章访问事件
            {
				AxonActiveViewarticleHandler handler = this.View.BindFireEventCustomHandler<AxonActiveViewarticleHandler> ("axon.active.viewarticle");
				
				handler.OnFireEventCustomCallback += (FireEventData arg) => 
				{
					InvokeOnMainThread (() => {
                    });
				};
			}

			// 从 go Native -> axon.active.adclick 调用广告点击事件
			{
				AxonActiveAdclickHandler handler = this.View.BindFireEventCustomHandler<AxonActiveAdclickHandler> ("axon.active.adclick");
				
				handler.OnFireEventCustomCallback += (FireEventData arg) => 
				{
					InvokeOnMainThread (() => {
                    });
				};
			}

			// 从 go Native -> axon.active.addGold 调用增加积分特效动画
			{
				// Score event: args "1" is a share worth 15 points under NEWS_SHARE, and any other
				// string, "0" included, is a view worth 2 points under NEWS_VIEW.
				AxonActiveAddGoldHandler handler = this.View.BindFireEventCustomHandler<AxonActiveAddGoldHandler> ("axon.active.addGold");
				
				handler.OnFireEventCustomCallback += (FireEventData arg) => 
				{
					if (this.View.Window == null) return;
					{
						int shareScore = 0;
						ScoreEventType scoreType;
						// If args is not a string the cast throws, and the handler returns without
						// reporting anything.
						try
						{
                            string articleIndex = (string)arg.args;
                            switch(articleIndex)
                            {
                                //分享
                                case "1":
                                    shareScore = 15;
                                    scoreType = ScoreEventType.NEWS_SHARE;
                                    break;
                                //浏览
                                case "0":
                                default:
                                    shareScore = 2;
                                    scoreType = ScoreEventType.NEWS_VIEW;
                                    break;
                            }
						}catch(Exception ex)
						{
							return;
						}

						// Reports the event with the web view's current request URL; the coin
						// animation and score update run only when the result reports success.
						ALVOVIA.WebApi.AppWebRequest.StatAddScore(scoreType,new StatAddScore_Request()
							{ 
								url=this.webView.Request.Url.ToString()
							},(result,ex) => 
						{
							//成功
							if(result.IsSuccess)
							{
								InvokeOnMainThread (async () => {
									myTimerStatus =true;
									// i takes the values 1 and 2, scheduling two bursts of the
									// coins at 0.5 and 1.0 seconds.
									for (int i =1;i<3;i++) 
									{
										NSTimer.CreateScheduledTimer (0.5 * i, (obj2) => 
											{		
												foreach (UIImageView imv in imvGolds) 
												{
													imv.Hidden = false;
													// Each coin starts at a random point: x is 37% of
													// the screen width plus up to WIDTH/15, and y is
													// Helper._Y(10) plus the same range; every coin is
													// WIDTH/30 square.
													float newX = (float)(Helper.WinConstant.WIDTH*0.37)+ new Random().Next((int)(Helper.WinConstant.WIDTH/15.0));
													float newY = (float)Helper._Y(10)+ new Random().Next((int)(Helper.WinConstant.WIDTH/15.0));
													imv.Frame= new CoreGraphics.CGRect(new CGPoint(newX,newY),new CoreGraphics.CGSize(Helper.WinConstant.WIDTH/30.0,Helper.WinConstant.WIDTH/30.0));

													// Every 0.04 seconds the coin moves 15 points up and
													// 15 points left; the timer below stops it after
													// 0.25 seconds, so it makes about six moves, roughly
													// 90 points on each axis.
													NSTimer t1 = NSTimer.CreateRepeatingScheduledTimer(0.04,delegate
														{
															float oldX=(float)imv.Frame.X;
															float oldY=(float)imv.Frame.Y;
															float newX = oldX - 15;
															float newY = oldY - 15;
															imv.Frame= new CoreGraphics.CGRect(new CGPoint(newX,newY),new CoreGraphics.CGSize(Helper.WinConstant.WIDTH/30.0,Helper.WinConstant.WIDTH/30.0));
														}
													);

													NSTimer.CreateScheduledTimer(1.0/4,delegate
														{
															t1.Invalidate();
														}
													);

												}
											}
										);

									}
									
									// Does not wait for the coin timers; once addscore completes,
									// the label is refreshed from UserHelper.
									await ALVOVIA.Common.ScoreProcessHelper.addscore(shareScore,scoreType);
									lblGold.Text =ALVOVIA.Common.UserHelper.Instance.User.score.ToString();
							  });

							}
						});
					}
				};
			}
		}

		/// <summary>
		/// Splits download events: a string beginning with http, in any letter case, is saved to
		/// the photo album, and anything else must parse as an int and opens the gallery at that
		/// index.
		/// </summary>
		void PicDownloadEvent(FireEventData arg)
		{
			string imgUrl = (string)arg.args;
			if (imgUrl.ToLower().StartsWith("http")) 
			{
				// The URL must equal an image in article.focus_pics for the index to point at it.
				PicDownload(article.focus_pics.FindIndex(p => p.image == imgUrl));	
			}
			else
			{
				// go to zoom
				InvokeOnMainThread (() => {
					GoToPicView(int.Parse(imgUrl));
				});
			}
		}

		void GoToPicViewEvent(FireEventData arg)
		{
			
		}

		/// <summary>
		/// When the page is detached (parent null) or moved to a different parent, the header and
		/// font menu views are disposed before the base call.
		/// </summary>
		public override void DidMoveToParentViewController(UIViewController parent)
		{
			if (parent == null || !parent.IsEqual (this.ParentViewController)) 
			{
				vGold.Dispose();
				viewFontMenu.Dispose();
			}
			base.DidMoveToParentViewController (parent);
		}

		/// <summary>
		/// 返回按钮点击事件 axon.e.nav.back
		/// </summary>
		/// <param name="sender"></param>
		void vBackTouch(UITapGestureRecognizer tgr)
		{
			
			// 是否可提交积分核心后台
			InvokeOnMainThread (async ()=>
			{
				// Score submission starts on the main thread and is not awaited; the pop to the
				// root page below happens without waiting for it.
				await ScoreProcessHelper.SubmitScoreAsync();
			});
			
			// 这里通过导航返回
			this.NavigationController.PopToRootViewController(false);
		}



        /// <summary>
        /// 分享操作
        /// </summary>
        /// <param name="tgr"></param>
		void vShareTouch(UITapGestureRecognizer tgr)
		{
            #region "data object"
			// While the share board is being prepared, the four bottom views are disabled, each
			// gets a do-nothing tap recognizer, and a tap anywhere on the view runs the page's
			// shareScore script. All of this is undone after the share board call finishes.
			List<UIView> items = new List<UIView> ();
			items.Add (this.vComment);
			items.Add (this.vLeaveMessage);
			items.Add (this.vShare);
			items.Add (this.vFont);

			items.Each (a => {
				a.UserInteractionEnabled = false;
			});

			UITapGestureRecognizer tgr1 = new UITapGestureRecognizer (() => {
				
			});

			UITapGestureRecognizer tgr2 = new UITapGestureRecognizer (() => {
				
			});

			UITapGestureRecognizer tgr3 = new UITapGestureRecognizer (() => {
				
			});

			UITapGestureRecognizer tgr4 = new UITapGestureRecognizer (() => {
				
			});

			this.vComment.AddGestureRecognizer(tgr1);
			this.vLeaveMessage.AddGestureRecognizer(tgr2);
			this.vShare.AddGestureRecognizer(tgr3);
			this.vFont.AddGestureRecognizer(tgr4);

			UITapGestureRecognizer tgr5 = new UITapGestureRecognizer (() => {
				//生成分享图标
				this.webView.EvaluateJavascript("ALVOVIA_Global_Js.shareScore();");
			});
			this.View.AddGestureRecognizer(tgr5);


			#endregion

			// Opens the share board after 0.4 seconds.
			NSTimer.CreateScheduledTimer (0.4, async (obj3) => {
				// data
				UMShareAction action = new UMShareAction();

				if(article!=null) {
					//自有分享服务器
					action.Url = ALVOVIA.Common.AppConfigHelper.AppShareServerUrl + this.article.shareLink;
					action.Title = this.article.title;
					action.Thumb = this.article.indexPic;
					action.Content =  this.article.title + "戳↗瞅瞅".Replace("#","");
					//腾讯的可能得分享原URL
					action.ThirdMiPushUrl = this.article.url;

				} else {
					// Fixed sample values are used when no article was loaded.
					action.Url = "http://www.umeng.com/social/service/android_share_activity";          
					action.Title = "测试分享";
					action.Thumb = new Uri("http://pic.nipic.com/2007-11-09/2007119122519868_2.jpg");
					action.Content = "测试分享文字";

				}

				// call of UM Capability
				var cap = ALVOVIA.UM.UMengSdkHelper.GetUMCapability ();
				// Interaction is restored only after this await completes.
				await cap.OpenShareBoard(action,this);
				


				items.Each (a => {
					a.UserInteractionEnabled = true;
				});
				this.vComment.RemoveGestureRecognizer(tgr1);
				this.vLeaveMessage.RemoveGestureRecognizer(tgr2);
				this.vShare.RemoveGestureRecognizer(tgr3);
				this.vFont.RemoveGestureRecognizer(tgr4);
				this.View.RemoveGestureRecognizer(tgr5);


			});
		}

        /// <summary>
        /// 留言板
        /// </summary>
        /// <param name="tgr"></param>
		void vLeaveMessageTouch(UITapGestureRecognizer tgr)
		{
			// Attaches a recognizer rather than handling a tap, so initData calls it once, and
			// each further call would add another recognizer. The pushed page receives the whole
			// article.
			this.vLeaveMessage.AddGestureRecognizer (new UITapGestureRecognizer (
				() => 
				{
					NewsLeaveMessageController newsMessage  = this.Storyboard.InstantiateViewController ("NewsLeaveMessageController") as NewsLeaveMessageController;
					newsMessage.detail = this.article;
					this.NavigationController.PushViewController (newsMessage,true);
				})
			);
		}

        /// <summary>
        /// 评论
        /// </summary>
        /// <param name="tgr"></param>
		void vCommentTouch(UITapGestureRecognizer tgr)
		{
			// Same pattern for comments; the pushed page gets article_ref and article_storage, so
			// the article must be loaded before the tap.
			this.vComment.AddGestureRecognizer (new UITapGestureRecognizer (
				() => 
				{
					News_Comments News_Comments  = this.Storyboard.InstantiateViewController ("News_Comments") as News_Comments;
					News_Comments.refArticelId = this.article.article_ref;
					News_Comments.detailArticelId = this.article.article_storage;
					this.NavigationController.PushViewController (News_Comments,true);
				})
			);
		}


		#region "WebView Delegate"

		void webViewLoadStarted(object sender,EventArgs args)
		{
			progressValue = 0.0f;
		}

		void webViewLoadFinished(object sender,EventArgs args)
		{
			
		}

		/// <summary>
		/// Timer tick that adds 0.1 each time; once the value reaches 0.9, after about nine ticks,
		/// the bar is filled, the timer is stopped and the bar fades out.
		/// </summary>
		void progressMethod(NSTimer obj)
		{
			progressValue += 0.1f;
			if(progressValue < 0.9f)
			{
				progressView.Progress = (float)progressValue;
			}
			else
			{
				progressView.Progress = 1;
				progressTimer.Invalidate ();
				closeProgress (null);
			}
		}


        async void closeProgress(NSTimer obj)
        {
            // Waits 100 ms, fades the bar out over 0.2 seconds, then removes it and sets the field
            // to null.
            await Task.Delay(100);
            UIView.Animate(0.2, () =>
            {
                progressView.Alpha = 0;

            }, () =>
            {
                progressView.RemoveFromSuperview();
                progressView = null;
            });
        }
		#endregion

		#region "JavaScriptCore Method"

		/// <summary>
		/// Moves the layer from the view's center to endPoint; the duration arrives in
		/// milliseconds, so 300 becomes 0.3 seconds. With RemovedOnCompletion false and FillMode
		/// Forwards, the layer stays drawn at the end point while view.Center itself is unchanged.
		/// </summary>
		void MyLeftAnimation(UIView view, CGPoint endPoint, double duration)
		{
			CGPoint startPoint = view.Center;
			duration /= 1000;
			CABasicAnimation moveAnimation = CABasicAnimation.FromKeyPath ("position");
			moveAnimation.From = NSValue.FromCGPoint (startPoint);
			moveAnimation.To = NSValue.FromCGPoint (endPoint);
			moveAnimation.RemovedOnCompletion = false;
			moveAnimation.Duration = duration;
			moveAnimation.FillMode = CAFillMode.Forwards;
			view.Layer.AddAnimation (moveAnimation, "MoveAnimation");

		}

		/// <summary>
		/// Same as MyLeftAnimation but through SetFrom and SetTo; both use the key MoveAnimation,
		/// so a new move on a layer replaces one still running.
		/// </summary>
		void MyRightAnimation(UIView view, CGPoint endPoint, double duration)
		{
			CGPoint startPoint = view.Center;
			duration /= 1000;
			CABasicAnimation moveAnimation = CABasicAnimation.FromKeyPath ("position");
			moveAnimation.SetFrom(NSValue.FromCGPoint (startPoint));
			moveAnimation.SetTo(NSValue.FromCGPoint (endPoint));
			moveAnimation.RemovedOnCompletion = false;
			moveAnimation.Duration = duration;
			moveAnimation.FillMode =CAFillMode.Forwards;
			view.Layer.AddAnimation (moveAnimation, "MoveAnimation");
		}

		/// <summary>
		/// Saves focus picture number index to the photo album. SDWebImage downloads it at low
		/// priority and shows a reading toast on each progress report; the image then goes through
		/// PNG data into ALAssetsLibrary, and toasts report the outcome.
		/// </summary>
		void PicDownload(int index)
		{

			string imgPath = article.focus_pics [index].image;
			// The shared manager is app-wide, so this replaces its delegate for every user of
			// SDWebImageManager.
			SDWebImageManager.SharedManager.Delegate = new WebViewSDWebImageManagerDelegate ();
			SDWebImageManager.SharedManager.Download (NSUrl.FromString (imgPath),SDWebImageOptions.LowPriority, (receivedSize, expectedSize) => {
				Toast.MakeText("正在读取图片。。。").SetDuration(30000).SetGravity(ToastGravity.BOTTOM).Show();
			}, (image, error, cacheType, finished, imageUrl) => {
				// A null image means the download failed, and it is reported with the same toast
				// as a failed save.
				if (image == null) {
					Toast.MakeText("保存到相册失败").SetDuration(1000).SetGravity(ToastGravity.BOTTOM).Show();
					return;
				}
				using (var data = image.AsPNG()) 
				{
					using (var img = UIImage.LoadFromData(data)) 
					{
						try {
							// create initializer for saving to album
							var assetslibrary = new ALAssetsLibrary();
							Toast.MakeText("正在保存图片...").SetDuration(1000).SetGravity(ToastGravity.BOTTOM).Show();
							assetslibrary.WriteImageToSavedPhotosAlbum(img.CGImage, new NSDictionary(), delegate(NSUrl assetUrl, NSError saveError) {
								if(saveError == null) {
									Toast.MakeText("成功保存到相册").SetDuration(1000).SetGravity(ToastGravity.BOTTOM).Show();
								}
								else {
									Toast.MakeText("保存到相册失败").SetDuration(1000).SetGravity(ToastGravity.BOTTOM).Show();
								}
							});  
						}
						catch(Exception ex) {
							// Only exceptions thrown while starting the save land here; the save
							// result itself comes back through saveError.
							new UIAlertView("提示", "保存失败", null, "确定").Show();

						}
					}
				}

			});
		}

		/// <summary>
		/// Opens the gallery on the loaded article at the given zero-based picture.
		/// </summary>
		void GoToPicView(int CurrentItem)
		{
			NewsWebPicsDetailController vc = this.Storyboard.InstantiateViewController ("NewsWebPicsDetailController") as NewsWebPicsDetailController;
			vc.data = article;
			vc.CurrentItem = CurrentItem;
			this.ShowViewController (vc, null);
		}

		#endregion


        /// <summary>
        /// Sends the request stored in ViewDidLoad again through the same GetWebInfo call.
        /// </summary>
        async void vWebErrorTouch(UITapGestureRecognizer tgr)
        {

            ALVOVIA.WebApi.AppWebRequest.GetWebInfo(req, format_article_info_resp.Execute, (resp) =>
             {
                 if (resp.code == 1)
                 {
                     InvokeOnMainThread(() =>
                     {
                     });
                 }
             });
        }

		/// <summary>
		/// Storyboard outlets, bound by name through the Outlet attribute.
		/// </summary>
		[Outlet]
		UILabel lblShowAddGold { get; set; }

		[Outlet]
		UIView vBack { get; set; }

		[Outlet]
		UIView vComment { get; set; }

		[Outlet]
		UIView vLeaveMessage { get; set; }

		[Outlet]
		UIView vShare { get; set; }

		[Outlet]
		UIView vWeb { get; set; }

		[Outlet]
		UIView vWebError { get; set; }

		[Outlet]
		UIWebView webView { get; set; }

		void ReleaseDesignerOutlets()
		{
			
		}

    }


    /// <summary>
    /// Adds nothing to SDWebImageManagerDelegate; PicDownload installs a new instance on the shared
    /// manager before each download.
    /// </summary>
    public class WebViewSDWebImageManagerDelegate : SDWebImageManagerDelegate
    {
        public WebViewSDWebImageManagerDelegate()
        {
        }
    }
}
