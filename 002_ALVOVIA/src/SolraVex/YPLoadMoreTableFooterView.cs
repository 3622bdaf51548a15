/*
 * Footer shown below a table's rows that turns an upward overscroll into a load-more request.
 * Scroll and release calls from the table's source move it between PullNormal, PullRefreshing
 * (armed, with the arrow flipped) and PullLoading. A release past the trigger starts loading and
 * calls the delegate's LoadMoreTableFooterDidTriggerLoadMore. Once loading, the scroll handlers
 * return early and isLoading stays set, so each footer loads once; YPPullTableView.ReloadData
 * replaces it with a fresh footer.
 */
using System;
using System.Drawing;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using UIKit;

namespace SolraVex
{
    public class YPLoadMoreTableFooterView : UIView
    {
        private YPPullState _state;
        UILabel _statusLabel;
        CALayer _arrowImage;
        UIActivityIndicatorView _activityView;
        bool isLoading;
        /// <summary>
        /// With no delegate, the footer never arms or starts loading.
        /// </summary>
        public LoadMoreTableFooterDelegate _delegate;

        public YPLoadMoreTableFooterView(CGRect rect)
        {
            CreateViews(rect);
            State = YPPullState.PullNormal;
        }


        public YPPullState State
        {
            // UpdateState runs before _state is stored, so while it runs, _state still holds the
            // previous state, which the PullNormal case reads.
            set { UpdateState(value); _state = value; }
        }

        //创建View
        public virtual void CreateViews(CGRect rect)
        {
            BackgroundColor = YPPullValue.DEFAULT_BACKGROUND_COLOR;

            //状态
            UILabel statusLabel = new UILabel(new CGRect(0.0f, rect.Size.Height - 30.0f, rect.Size.Width, 20.0f));
            statusLabel.BackgroundColor = UIColor.Clear;
            statusLabel.Font = UIFont.BoldSystemFontOfSize(14.0f);
            statusLabel.TextColor = YPPullValue.DEFAULT_TEXT_COLOR;
            statusLabel.ShadowColor = UIColor.White;
            statusLabel.ShadowOffset = new CGSize(0.0f, 1.0f);
            statusLabel.LineBreakMode = UILineBreakMode.WordWrap;
            statusLabel.TextAlignment = UITextAlignment.Center;
            AddSubview(statusLabel);
            _statusLabel = statusLabel;

            //箭头
            CALayer arrowImage = new CALayer();
            // Placed from the bottom of the given rect: for a height of 105, the arrow's top is at
            // 42, the same spot SetBackgroundColor uses.
            arrowImage.Frame = new CGRect(25.0f, rect.Size.Height - 63.0f, 30.0f, 55.0f);
            arrowImage.Contents = YPPullValue.DEFAULT_ARROW_IMAGE != null ? YPPullValue.DEFAULT_ARROW_IMAGE.CGImage : null;
            arrowImage.ContentsGravity = CALayer.GravityResizeAspect;
            Layer.AddSublayer(arrowImage);
            _arrowImage = arrowImage;

            //转圈
            UIActivityIndicatorView aiView = new UIActivityIndicatorView(new CGRect(25.0f, rect.Size.Height - 38.0f, 20.0f, 20.0f));
            aiView.ActivityIndicatorViewStyle = YPPullValue.DEFAULT_ACTIVITY_INDICATOR_STYLE;
            aiView.BackgroundColor = UIColor.Clear;
            aiView.Hidden = true;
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
                        _statusLabel.Text = "松开加载更多...";

                        CATransaction.Begin();
                        CATransaction.AnimationDuration = (YPPullValue.FLIP_ANIMATION_DURATION);
                        // Turned about the z axis, so the arrow flips round.
                        _arrowImage.Transform = CATransform3D.MakeRotation((float)Math.PI, 0, 0, 1);//反转
                        CATransaction.Commit();
                    }
                    break;

                case YPPullState.PullNormal:
                    {
                        // Only a return from the armed state animates the arrow; the identity
                        // transform set just after leaves it upright in every case.
                        if (_state == YPPullState.PullRefreshing)
                        {
                            CATransaction.Begin();
                            CATransaction.AnimationDuration = (YPPullValue.FLIP_ANIMATION_DURATION);
                            _arrowImage.Transform = CATransform3D.MakeRotation((float)Math.PI * 2, 0, 0, 1);//反转
                            CATransaction.Commit();
                        }

                        _statusLabel.Text = "上拉加载更多...";

                        _arrowImage.Hidden = false;
                        _arrowImage.Transform = CATransform3D.Identity;
                    }
                    break;

                case YPPullState.PullLoading:
                    {
                        _statusLabel.Text = "努力加载中...";
                        // While loading, the arrow is hidden and only the text shows.
                        _arrowImage.Hidden = true;
                    }
                    break;
            }
        }

        #region ScrollViewManager

        //滚动到后
        public void EgoRefreshScrollViewDidScroll(UIScrollView scrollView)
        {
            // The overscroll is offset + view height − content height. With content 1000, view 600
            // and offset 420 it is 20, above the 15-point trigger, so a footer in PullNormal arms
            // while dragging.
            if (_state == YPPullState.PullLoading) return;
            if (_delegate == null) return;
            if (scrollView.Dragging)
            {
                if (_state == YPPullState.PullRefreshing && scrollView.ContentOffset.Y + scrollView.Bounds.Size.Height - scrollView.ContentSize.Height <
                    YPPullValue.PULL_TRIGGER_FOOTER_HEIGHT && scrollView.ContentOffset.Y + scrollView.Bounds.Size.Height - scrollView.ContentSize.Height > 0)
                {
                    // Dragged back to within 15 points, but still past the bottom, the armed
                    // footer returns to PullNormal.
                    State = YPPullState.PullNormal;
                }//顺滑
                else if (_state == YPPullState.PullNormal &&
                    scrollView.ContentOffset.Y + scrollView.Bounds.Size.Height - scrollView.ContentSize.Height > YPPullValue.PULL_TRIGGER_FOOTER_HEIGHT&&scrollView.ContentOffset.Y+scrollView.Bounds.Size.Height>scrollView.Bounds.Size.Height)
                {
                   
                    State = YPPullState.PullRefreshing;
                }
            }
        }

        //滚动结束
        public void EgoRefreshScrollViewDidEndDragging(UIScrollView scrollView)
        {
            if (_state == YPPullState.PullLoading) return;

            // On release, the same 15-point test applies plus a positive offset, so a release at
            // an overscroll of 20 starts loading even if the footer was not armed.
            if (scrollView.ContentOffset.Y + scrollView.Bounds.Size.Height - scrollView.ContentSize.Height > YPPullValue.PULL_TRIGGER_FOOTER_HEIGHT&&scrollView.ContentOffset.Y+scrollView.Bounds.Height>scrollView.Bounds.Height)
            {
               
                StartAnimatingWithScrollView(scrollView);

                if (_delegate != null) { _delegate.LoadMoreTableFooterDidTriggerLoadMore(this); }
            }
        }

        //加载完成
        public void EgoRefreshScrollViewDataSourceDidFinishedLoading(UIScrollView scrollView)
        {
            if (_delegate == null) return;
        }

        //开始刷新
        public void StartAnimatingWithScrollView(UIScrollView scrollView)
        {
            // isLoading guards against starting twice; the zero content inset leaves no extra room
            // below the rows.
            if (_delegate == null) return;
            if (isLoading) return;

            UIView.BeginAnimations("");
            UIView.SetAnimationDuration(YPPullValue.FLIP_ANIMATION_DURATION);
            scrollView.ContentInset = new UIEdgeInsets(0.0f, 0.0f, 0, 0f);
            // Switching to PullLoading hides the arrow and changes the text inside the same
            // animation block as the inset change.
            State = YPPullState.PullLoading;
            UIView.CommitAnimations();

            isLoading = true;
        }
        #endregion


        //设置颜色 背景 文本 图片
        public void SetBackgroundColor(UIColor backgroundColor, UIColor textColor, UIImage arrowImage)
        {
            // Builds a new arrow layer and swaps it for the old one. The new layer has the
            // identity transform and is visible, so a flipped or hidden arrow does not carry over.
            BackgroundColor = backgroundColor;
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
