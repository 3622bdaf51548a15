/*
 * Pull-to-refresh header that sits above a scroll view and moves between Normal, Unlocked and
 * Loading. The scroll view's owner forwards scroll, drag and finish events to it. Pulling past 65
 * points shows Unlocked. Releasing there enters Loading, which pins the header with a 65-point top
 * inset, starts the spinner and calls _delegate. DataSourceDidFinishedLoading then removes the
 * inset, returns to Normal and stamps the last update time. While isLoading is set, scrolling does
 * not change the state.
 */
using Foundation;
using System;
using UIKit;
using CoreGraphics;
using System.Drawing;
using CoreAnimation;
using CoreFoundation;


namespace SolraVex
{
    public class YPRefreshScrollHeaderView : UIView
    {


        /// <summary>
        /// Must be set before the header enters Loading, where it is called.
        /// </summary>
        public YPRefreshScrollHeaderDelegate _delegate = null;


        /// <summary>
        /// The state last applied by UpdateState; every transition compares against it.
        /// </summary>
        private YPPullState _state;
        private UILabel _lastUpdatedLabel;
        private UILabel _statusLabel;
        /// <summary>
        /// Set when Loading starts and cleared only when UpdateState moves to Normal, so scroll
        /// events are ignored in between.
        /// </summary>
        private bool isLoading;
        private CALayer _arrowImage;
        private UIActivityIndicatorView _activityView;
        public YPRefreshScrollHeaderView(CGRect rect)
            : base(rect)
        {
            CreateViews(rect);
        }



        /// <summary>
        /// Both labels start with empty frames. The arrow layer and the spinner are 32 by 32,
        /// centered horizontally and 8 points below the top of rect, and the arrow starts flipped
        /// vertically by a -1 y scale.
        /// </summary>
        public virtual void CreateViews(CGRect rect)
        {
            BackgroundColor = UIColor.Clear;

            // 初始化状态标签
            UILabel label = new UILabel(CGRect.Empty);
            label.Opaque = false;
            label.BackgroundColor = UIColor.Clear;
            label.Font = UIFont.SystemFontOfSize(12);
            label.TextAlignment = UITextAlignment.Center;
            label.Frame = CGRect.Empty;
            _statusLabel = label;
            AddSubview(_statusLabel);

            _lastUpdatedLabel = new UILabel(CGRect.Empty);
            _lastUpdatedLabel.Text = "";
            _lastUpdatedLabel.Opaque = false;
            _lastUpdatedLabel.BackgroundColor = UIColor.Clear;
            _lastUpdatedLabel.Font = UIFont.SystemFontOfSize(12);
            _lastUpdatedLabel.TextAlignment = UITextAlignment.Center;
            _lastUpdatedLabel.TextColor = UIColor.Gray;
            _lastUpdatedLabel.LineBreakMode = UILineBreakMode.WordWrap;
            _lastUpdatedLabel.Frame = CGRect.Empty;
            _lastUpdatedLabel.HighlightedTextColor = UIColor.White;
            AddSubview(_lastUpdatedLabel);

            // 初始化箭头动画
            _arrowImage = new CALayer();
            _arrowImage.NeedsDisplayOnBoundsChange = true;
            _arrowImage.Bounds = new CGRect(0, 0, 32, 32);
            _arrowImage.Position = new CGPoint(rect.GetMidX(), rect.Y + 8);
            _arrowImage.Transform = CATransform3D.MakeScale(1f, -1f, 1f);
            _arrowImage.Contents = null;
            
            Layer.AddSublayer(_arrowImage);

            // 初始化菊花状态
            _activityView = new UIActivityIndicatorView(UIActivityIndicatorViewStyle.Gray);
            _activityView.Bounds = new CGRect(0, 0, 32, 32);
            _activityView.Center = new CGPoint(rect.GetMidX(), rect.Y + 8);
            AddSubview(_activityView);
        }

        /// <summary>
        /// Write-only. It sets the status text and arrow image for the given state but does not
        /// store the state, so only UpdateState keeps _state in step.
        /// </summary>
        public YPPullState State
        {
            set
            {
                YPPullState aState = value;
                switch (aState)
                {
                    case YPPullState.Unlocked:
                        _statusLabel.Text = "松开更新数据...";
                        _arrowImage.Contents = ImageUtil.LoadPNGImage("Content/images/blueArrow").CGImage;

                        break;
                    case YPPullState.Normal:
                        _statusLabel.Text = "下拉刷新数据...";
                        _arrowImage.Contents = ImageUtil.LoadPNGImage("Content/images/blueArrow").CGImage;
                        break;
                    case YPPullState.Loading:
                        _statusLabel.Text = "重新加载数据";
                        _arrowImage.Contents = ImageUtil.LoadPNGImage("Content/images/white_full").CGImage;
                        break;
                }

            }


        }

        /// <summary>
        /// Stores the whole label text, a prefix plus the current time as yyyy-MM-dd HH:mm:ss,
        /// under the key kFDPullRefreshTableView_LastRefresh.
        /// </summary>
        public void RefreshLastUpdatedDate()
        {
            _lastUpdatedLabel.Text = "最后更新: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            NSUserDefaults prefs = NSUserDefaults.StandardUserDefaults;
            prefs.SetString(_lastUpdatedLabel.Text, "kFDPullRefreshTableView" + "_LastRefresh");
            prefs.Synchronize();

        }


        /// <summary>
        /// Does nothing when the state is unchanged, so the delegate fires once per entry into
        /// Loading. The State setter runs first to update text and image, then each case adjusts
        /// the arrow.
        /// </summary>
        private void UpdateState(YPPullState aState)
        {
            if (_state != aState)
            {
                _state = aState;

                this.State = aState;

                bool animated = false;

                switch (_state)
                {
                    case YPPullState.Normal:
                        _arrowImage.Transform = CATransform3D.MakeScale(1f, -1f, 1f);
                        {
                            CATransaction.Begin();
                            CATransaction.AnimationDuration = 0.25;
                            _arrowImage.Position = new CGPoint(Bounds.GetMidX(), Bounds.Y + 8);
                            _arrowImage.Hidden = false;
                            CATransaction.Commit();
                        }

                        // Moving from Loading to Normal is the only step that clears isLoading.
                        if (isLoading)
                        {
                            animated = true;

                            isLoading = false;
                        }
                        break;
                    case YPPullState.Loading:
                        {
                            CATransaction.Begin();
                            CATransaction.AnimationDuration = 0.2;
                            _arrowImage.Position = new CGPoint(Bounds.GetMidX(), Bounds.Y + 8);
                            _arrowImage.Hidden = false;
                            CATransaction.Commit();
                        }

                        {
                            // Actions are disabled around the delegate call, so layer changes made
                            // inside it are not implicitly animated.
                            CATransaction.Begin();
                            CATransaction.DisableActions = true;
                            CATransaction.AnimationDuration = 0;
                            {
                                _delegate.YPRefreshScrollHeaderDidTriggerRefresh(this);
                            };
                            CATransaction.Commit();
                        }

                        break;
                    case YPPullState.Unlocked:
                        {
                            CATransaction.Begin();
                            CATransaction.AnimationDuration = 0.2;
                            // A full 2π turn about z ends unrotated, so the arrow loses the
                            // vertical flip that Normal sets.
                            _arrowImage.Transform = CATransform3D.MakeRotation(2 * (float)Math.PI, 0.0f, 0.0f, 1.0f);
                            _arrowImage.Hidden = false;
                            CATransaction.Commit();
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Example: an offset Y of -80 gives Unlocked and -30 gives Normal. At 10, or any offset of
        /// 0 or more, the method returns with the state unchanged. Nothing changes while a refresh
        /// is loading.
        /// </summary>
        public void YPRefreshScrollViewDidScroll(UIScrollView scrollView)
        {

            if (isLoading)
                return;

            YPPullState _shownState;
            if (scrollView.ContentOffset.Y < 0 - 65)
            {
                _shownState = YPPullState.Unlocked;
            }
            else if (scrollView.ContentOffset.Y < 0)
            {
                _shownState = YPPullState.Normal;
            }
            else
            {
                _shownState = _state;
                return;
            }




            UpdateState(_shownState);
        }
        /// <summary>
        /// Only a release while Unlocked starts a refresh. UpdateState runs before isLoading is
        /// set, and the status text it writes is then replaced by the loading message. The top
        /// inset animates to 65 points over 0.25 seconds so the header stays visible.
        /// </summary>
        public void YPRefreshScrollViewDidEndDragging(UIScrollView scrollView)
        {
            if (isLoading || _state != YPPullState.Unlocked)
                return;

            UpdateState(YPPullState.Loading);
            _statusLabel.Text = "数据加载中...";
            _lastUpdatedLabel.Text = " ";
            isLoading = true;
            _activityView.StartAnimating();
            Action animationsBlock = () =>
            {
                var insets = scrollView.ContentInset;
                insets.Top = 65.0f;
                scrollView.ContentInset = insets;
            };
            UIView.Animate(0.25, animationsBlock, () => { });
            
        }

        /// <summary>
        /// Inside a one-second UIView animation block the arrow transform is set to identity and
        /// then to a π rotation; the later value is the one the layer keeps.
        /// </summary>
        public void YPRefreshScrollViewWillBeginDragging(UIScrollView scrollView)
        {
            UIView.BeginAnimations(null, IntPtr.Zero);
            UIView.SetAnimationDuration(1.0f);
            _arrowImage.Transform = CATransform3D.Identity;
            _arrowImage.Transform = CATransform3D.MakeRotation(1 * (float)Math.PI, 0.0f, 0.0f, 0.0f);
            UIView.CommitAnimations();
        }


        /// <summary>
        /// The owner calls this once its data has loaded. The inset returns to 0 and the spinner
        /// stops over 0.25 seconds. Only on completion does the state go to Normal, clearing
        /// isLoading, and the update time is written, so scrolls during the animation are still
        /// ignored.
        /// </summary>
        public void YPRefreshScrollViewDataSourceDidFinishedLoading(UIScrollView scrollView)
        {
            {
                Action animationsBlock = () =>
                {
                    var insets = scrollView.ContentInset;
                    insets.Top = 0;
                    scrollView.ContentInset = insets;
                    _activityView.StopAnimating();
                };
                Action completionBlock = () =>
                {
                    UpdateState(YPPullState.Normal);
                    RefreshLastUpdatedDate();
                };
                UIView.Animate(0.25, animationsBlock, completionBlock);
            }
        }


        /// <summary>
        /// Starts a refresh from code. The delegate is called through UpdateState, then the spinner
        /// starts and the 65-point inset is applied without animation. If the state is already
        /// Loading, the delegate is not called again.
        /// </summary>
        public void StartAnimatingWithScrollView(UIScrollView scrollView)
        {

            UpdateState(YPPullState.Loading);
            isLoading = true;
            _activityView.StartAnimating();

            {
                UIEdgeInsets insets = scrollView.ContentInset;
                insets.Top = 65.0f;
                scrollView.ContentInset = insets;
            }


        }

        /// <summary>
        /// arrowImage replaces the arrow contents only until the next State assignment loads the
        /// bundled images again.
        /// </summary>
        public void SetBackgroundColor(UIColor backgroundColor,UIColor textColor,UIImage arrowImage)
        {
            BackgroundColor = backgroundColor;
            _lastUpdatedLabel.TextColor = textColor;
            _statusLabel.TextColor = textColor;
            _arrowImage.Contents = arrowImage.CGImage;
            
        }
    }
}
