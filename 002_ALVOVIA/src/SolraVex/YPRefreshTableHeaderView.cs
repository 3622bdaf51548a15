/*
 * Header placed above a table's rows that turns a pull-down of more than 65 points into a refresh.
 * The table's source feeds it scroll and release events: while dragging it flips between
 * PullNormal and the armed PullRefreshing state. A release past the trigger calls
 * StartAnimatingWithScrollView, which holds the header open with a 60-point top inset, and then
 * calls the delegate. YPPullTableView calls YPRefreshScrollViewDataSourceDidFinishedLoading when
 * the refresh is done, which scrolls back to the top and returns to PullNormal; isLoading blocks
 * every other pull in between.
 */
using System;
using System.Drawing;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using UIKit;
using ALVOVIA;

namespace SolraVex
{
    public partial class YPRefreshTableHeaderView : UIView
    {
        /// <summary>
        /// Also required by YPRefreshScrollViewDataSourceDidFinishedLoading, which returns at once
        /// when this is null.
        /// </summary>
        public YPRefreshTableHeaderDelegate _delegate;
        private YPPullState _state;
        UILabel _lastUpdatedLabel;
        UILabel _statusLabel;
        CALayer _arrowImage;
        UIActivityIndicatorView _activityView;

        bool isLoading;

        public YPRefreshTableHeaderView(CGRect rect)
            : base(rect)
        {
            CreateViews(rect);
            State = YPPullState.PullNormal;
        }


        //状态
        public YPPullState State
        {
            // UpdateState runs before _state is stored, so the PullNormal case can still see the
            // previous state.
            set { UpdateState(value); _state = value; }
        }


        //创建View
        public virtual void CreateViews(CGRect rect)
        {

            BackgroundColor = YPPullValue.DEFAULT_BACKGROUND_COLOR;

            //更新时间
            UILabel lastUpdatedLabel = new UILabel(new CGRect(0.0f, rect.Size.Height - 48.0f, rect.Size.Width, 20.0f));
            // The labels are placed from the bottom of the header (48 and 28 points up), so they
            // appear in the strip a short pull uncovers.
            lastUpdatedLabel.BackgroundColor = UIColor.Clear;
            lastUpdatedLabel.Font = UIFont.SystemFontOfSize(12.0f);
            lastUpdatedLabel.TextColor = YPPullValue.DEFAULT_TEXT_COLOR;
            lastUpdatedLabel.ShadowColor = UIColor.White;
            lastUpdatedLabel.ShadowOffset = new CGSize(0, 1);
            lastUpdatedLabel.BaselineAdjustment = UIBaselineAdjustment.AlignBaselines;
            lastUpdatedLabel.TextAlignment = UITextAlignment.Center;

            AddSubview(lastUpdatedLabel);
            _lastUpdatedLabel = lastUpdatedLabel;

            //状态
            UILabel statusLabel = new UILabel(new CGRect(0.0f, rect.Size.Height - 28.0f, rect.Size.Width, 20.0f));
            statusLabel.BackgroundColor = UIColor.Clear;
            statusLabel.Font = UIFont.BoldSystemFontOfSize(14.0f);
            statusLabel.TextColor = YPPullValue.DEFAULT_TEXT_COLOR;
            statusLabel.ShadowColor = UIColor.White;
            statusLabel.ShadowOffset = new CGSize(0.0f, 1.0f);
            statusLabel.BaselineAdjustment = UIBaselineAdjustment.AlignBaselines;
            statusLabel.TextAlignment = UITextAlignment.Center;
            AddSubview(statusLabel);
            _statusLabel = statusLabel;

            //箭头
            CALayer arrowImage = new CALayer();
            // For a header 97 points tall, the arrow's top is at 42, where SetBackgroundColor
            // places its replacement.
            arrowImage.Frame = new CGRect(25.0f, rect.Size.Height - 55.0f, 30.0f, 55.0f);

            arrowImage.Contents = UIImage.FromFile("Files/MainRes/Images/circle_yellow.png").CGImage;
            arrowImage.ContentsGravity = CALayer.GravityResizeAspect;
            Layer.AddSublayer(arrowImage);
            _arrowImage = arrowImage;

            //转圈
            UIActivityIndicatorView aiView = new UIActivityIndicatorView(new CGRect(25.0f, rect.Size.Height - 38.0f, 20.0f, 20.0f));
            aiView.ActivityIndicatorViewStyle = YPPullValue.DEFAULT_ACTIVITY_INDICATOR_STYLE;
            aiView.BackgroundColor = UIColor.Clear;
            aiView.Hidden = true;
            // The spinner is drawn at 70 percent of its normal size.
            aiView.Transform = CGAffineTransform.MakeScale(0.7f, 0.7f);
            AddSubview(aiView);
            _activityView = aiView;
        }

        //更新
        private void UpdateState(YPPullState aState)
        {
            switch (aState)
            {

                case YPPullState.PullRefreshing:
                    {
                        _statusLabel.Text = "松开后重新加载...";

                        CATransaction.Begin();
                        CATransaction.AnimationDuration = (YPPullValue.FLIP_ANIMATION_DURATION);
                        _arrowImage.Transform = CATransform3D.MakeRotation((float)Math.PI, 0.0f, 0.0f, 1.0f);//反转
                        CATransaction.Commit();
                    }
                    break;

                case YPPullState.PullNormal:
                    {
                        // Only leaving the armed state animates the arrow back; the identity
                        // transform set below leaves it upright either way.
                        if (_state == YPPullState.PullRefreshing)
                        {
                            CATransaction.Begin();
                            CATransaction.AnimationDuration = (YPPullValue.FLIP_ANIMATION_DURATION);
                            _arrowImage.Transform = CATransform3D.Identity;//复原
                            CATransaction.Commit();
                        }

                        _statusLabel.Text = "下拉刷新";

                        _arrowImage.Hidden = (false);
                        _arrowImage.Transform = CATransform3D.Identity;
                    }
                    break;

                case YPPullState.PullLoading:
                    {
                        _statusLabel.Text = "努力更新中...";
                        // Loading shows and starts the spinner in place of the arrow.
                        _activityView.Hidden = (false);
                        _activityView.StartAnimating();
                        _arrowImage.Hidden = (true);
                    }
                    break;
            }
        }

        #region ScrollViewManager

        //滚动到顶部 
        public void YPRefreshScrollViewDidScroll(UIScrollView scrollView)
        {
            // No state changes while a refresh is loading. While dragging, an offset of −70 is
            // past the −65 trigger and arms the header; moving back to −60 disarms it.
            if (isLoading) return;
            if (scrollView.Dragging)//拖动中
            {
                // The header arms once the table is pulled down past the trigger height.
                if (_state == YPPullState.PullRefreshing && scrollView.ContentOffset.Y > -YPPullValue.PULL_TRIGGER_HEIGHT)
                {
                    State = YPPullState.PullNormal;//继续
                }//顺滑
                else if (_state == YPPullState.PullNormal && scrollView.ContentOffset.Y < -YPPullValue.PULL_TRIGGER_HEIGHT &&
                    scrollView.Bounds.Size.Height-scrollView.ContentOffset.Y>0)
                {
                    State = YPPullState.PullRefreshing;
                }
            }
        }

        //滚动结束
        public void YPRefreshScrollViewDidEndDragging(UIScrollView scrollView)
        {
            if (isLoading) return;
            // Skips the trigger when the view is scrolled down, so a bottom overscroll is not
            // taken for a pull-down.
            if(scrollView.ContentOffset.Y>0)return;//渲染前bug

            // The release test checks only the offset, so a release at −70 starts a refresh
            // whether or not the header was armed.
            if (scrollView.ContentOffset.Y < -YPPullValue.PULL_TRIGGER_HEIGHT)
            {
                StartAnimatingWithScrollView(scrollView);

                // StartAnimatingWithScrollView runs before the delegate, so the header is already
                // loading when the refresh callback starts.
                if (_delegate != null) { _delegate.YPRefreshTableHeaderDidTriggerRefresh(this); }
            }
        }

        //开始滚动
        public void YPRefreshScrollViewWillBeginDragging(UIScrollView scrollView)
        {
            // Called at the start of every drag; it only makes the AppCM call and changes no
            // header state.
            AppCM.AsyncTipStatisticsUser("2");
        }
        //加载完成
        public void YPRefreshScrollViewDataSourceDidFinishedLoading(UIScrollView scrollView)
        {
            // Both guards must pass: with no delegate, or with no refresh in progress, nothing is
            // reset.
            if (_delegate == null) return;
            if (!isLoading) return;

            UIView.BeginAnimations("");
            UIView.SetAnimationDuration(0.2f);
            // Jumps the view back to the top without its own animation and drops the top inset.
            scrollView.SetContentOffset(new CGPoint(0.0f, 0.0f), false);//复位
            scrollView.ContentInset = new UIEdgeInsets(0.0f, 0.0f, 0.0f, 0.0f);

            //复原
            State = YPPullState.PullNormal;
            _activityView.StopAnimating();
            _activityView.Hidden = true;
            _arrowImage.Hidden = (false);

            UIView.CommitAnimations();

            isLoading = false;
            scrollView.ScrollEnabled = true;
        }

        //开始刷新
        public void StartAnimatingWithScrollView(UIScrollView scrollView)
        {
            if (isLoading) return;

            UIView.BeginAnimations("");
            UIView.SetAnimationDuration(YPPullValue.FLIP_ANIMATION_DURATION);
            // The 60-point top inset keeps the bottom 60 points of the header, with the status
            // label and spinner, visible above the rows while loading.
            scrollView.ContentInset = new UIEdgeInsets(YPPullValue.PULL_AREA_HEIGTH, 0.0f, 0.0f, 0.0f);
            State = YPPullState.PullLoading;
            UIView.CommitAnimations();

            isLoading = true;
        }
        #endregion

        //设置颜色 背景 文本 图片
        public void SetBackgroundColor(UIColor backgroundColor, UIColor textColor, UIImage arrowImage)
        {
            // Builds a new arrow layer and swaps it in. The new layer starts visible and
            // unrotated, so the state shown by the old arrow does not carry over.
            BackgroundColor = backgroundColor;
            _lastUpdatedLabel.TextColor = textColor;
            _statusLabel.TextColor = textColor;

            CALayer arrow = new CALayer();
            arrow.Frame = new CGRect(25.0f, 42.0f, 30.0f, 55.0f);
            arrow.Contents = arrowImage != null ? arrowImage.CGImage : null;
            arrow.ContentsGravity = CALayer.GravityResizeAspect;
            Layer.ReplaceSublayer(_arrowImage, arrow);
            _arrowImage = arrow;
        }
    }
}
