/*
 * Table view base that adds a pull-down refresh header above its rows and a load-more footer below
 * them, both created in AwakeFromNib. The header and footer report a released pull through private
 * delegates, which call the abstract PullTableViewDidTriggerRefresh and
 * PullTableViewDidTriggerLoadMore that a subclass implements. The subclass ends each cycle through
 * the write-only PullTableIsRefreshing and PullTableIsLoadingMore properties, and the colour, text
 * and arrow properties restyle both views at once.
 */
using System;
using CoreGraphics;
using UIKit;
using ALVOVIA;


namespace SolraVex
{
    public abstract partial class YPPullTableView : UITableView
    {
        public YPRefreshTableHeaderView refreshView;
        public YPLoadMoreTableFooterView loadMoreView;
        /// <summary>
        /// The properties here are write-only; each setter forwards to a private method that
        /// compares against the stored value.
        /// </summary>
        public UIImage PullArrowImage
        {
            set { SetPullArrowImage(value); }
        }
        public UIColor PullBackgroundColor
        {
            set { SetPullBackgroundColor(value); }
        }
        public UIColor PullTextColor
        {
            set { SetPullTextColor(value); }
        }
        public DateTime? PullLastRefreshDate
        {
            set { SetPullLastRefreshDate(value); }
        }
        public bool PullTableIsRefreshing
        {
            set { SetPullTableIsRefreshing(value); }
        }
        public bool PullTableIsLoadingMore
        {
            set { SetPullTableIsLoadingMore(value); }
        }

        private UIImage pullArrowImage;

        private UIColor pullBackgroundColor;
        private UIColor pullTextColor;

        private bool pullTableIsRefreshing;
        private bool pullTableIsLoadingMore;

        private PullTableViewDelegate pullDelegate;
        private PullTableHeaderDelegate pullHeaderDelegate;
        private PullTableFooterDelegate pullFooterDelegate;

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();

           
            // Runs when the table loads from a nib or storyboard. Until then refreshView and
            // loadMoreView are null, which LayoutSubviews and ReloadData allow for.
            Config();
        }

        private void Config()
        {
            pullArrowImage = YPPullValue.DEFAULT_ARROW_IMAGE;

            pullBackgroundColor = YPPullValue.DEFAULT_BACKGROUND_COLOR;
            pullTextColor = YPPullValue.DEFAULT_TEXT_COLOR;


            pullTableIsRefreshing = false;
            pullTableIsLoadingMore = false;

            pullDelegate = new PullTableViewDelegate();
            pullHeaderDelegate = new PullTableHeaderDelegate(this);
            pullFooterDelegate = new PullTableFooterDelegate(this);
            ConfigDisplayProperties();
        }

        public abstract void PullTableViewDidTriggerRefresh();
        public abstract void PullTableViewDidTriggerLoadMore();

        private void ConfigDisplayProperties()
        {   //头
            // The header is as tall as the table and sits entirely above row 0 (y = −height), so
            // pulling down reveals its bottom part first.
            refreshView = new YPRefreshTableHeaderView(new CGRect(0.0f, 0.0f - Bounds.Size.Height, Bounds.Size.Width, Bounds.Size.Height));
            refreshView._delegate = pullHeaderDelegate;
            AddSubview(refreshView);

            //刷新时间
            refreshView.RefreshLastUpdatedDate();

            //尾
            loadMoreView = new YPLoadMoreTableFooterView(new CGRect(0.0f, ContentSize.Height, Bounds.Size.Width, Bounds.Size.Height));
            loadMoreView._delegate = pullFooterDelegate;
            AddSubview(loadMoreView);
        }

        /// <summary>
        /// Both views are only moved on a layout pass (the header above y = 0, the footer below the
        /// content), so they keep their loading state and any custom colours or arrow image.
        /// </summary>
        public override void LayoutSubviews()
        {
            base.LayoutSubviews();

            if (refreshView != null)
            {
                refreshView.Frame = new CGRect(0.0f, 0.0f - refreshView.Frame.Height, Bounds.Size.Width, refreshView.Frame.Height);
            }

            if (loadMoreView != null)
            {
                loadMoreView.Frame = new CGRect(0.0f, ContentSize.Height, Bounds.Size.Width, loadMoreView.Frame.Height);
            }
        }

        public override void ReloadData()
        {
            base.ReloadData();

            if (loadMoreView != null)
            {
                // The new footer starts in PullNormal with isLoading false, so replacing it is
                // what ends a load-more cycle. It also drops any colours or arrow set earlier
                // through SetBackgroundColor.
                RemoveLoadMoreView();

                loadMoreView = new YPLoadMoreTableFooterView(new CGRect(0.0f, ContentSize.Height, Bounds.Size.Width, Bounds.Size.Height));
                loadMoreView._delegate = pullFooterDelegate;
                AddSubview(loadMoreView);
            }
        }

        //重新刷新后，记录加载结束
        private void SetPullTableIsRefreshing(bool isRefreshing)
        {
            // Only a change of value acts. The header never sets this flag itself, so the code
            // handling a triggered refresh must first set PullTableIsRefreshing to true; setting
            // it to false afterwards updates the date and lets the header return to the top.
            if (isRefreshing != pullTableIsRefreshing)
            {
                if (!isRefreshing)
                {
                    refreshView.RefreshLastUpdatedDate();
                    refreshView.YPRefreshScrollViewDataSourceDidFinishedLoading(this);
                }
                pullTableIsRefreshing = isRefreshing;
            }
        }

        private void SetPullTableIsLoadingMore(bool isLoadingMore)
        {
            // Same change-only rule as refreshing: false reaches the footer only after an earlier
            // true.
            if (isLoadingMore != pullTableIsLoadingMore)
            {
                if (!isLoadingMore)
                {
                    loadMoreView.EgoRefreshScrollViewDataSourceDidFinishedLoading(this);
                }

                pullTableIsLoadingMore = isLoadingMore;
            }
        }

        //设置刷新的箭头图片
        private void SetPullArrowImage(UIImage aPullArrowImage)
        {
            // Compares by reference. A new image goes to both views with the current colours,
            // which also replaces their arrow layers.
            if (pullArrowImage != aPullArrowImage)
            {
                refreshView.SetBackgroundColor(pullBackgroundColor, pullTextColor, aPullArrowImage);
                loadMoreView.SetBackgroundColor(pullBackgroundColor, pullTextColor, aPullArrowImage);


                pullArrowImage = aPullArrowImage;
            }
        }
        //设置背景颜色
        private void SetPullBackgroundColor(UIColor aColor)
        {
            if (pullBackgroundColor != aColor)
            {
                refreshView.SetBackgroundColor(aColor, pullTextColor, pullArrowImage);
                loadMoreView.SetBackgroundColor(aColor, pullTextColor, pullArrowImage);
                // A table may have no BackgroundView.
                if (BackgroundView != null) BackgroundView.BackgroundColor = aColor;

                pullBackgroundColor = aColor;
            }
        }
        //设置文本颜色
        private void SetPullTextColor(UIColor aColor)
        {
            if (pullTextColor != aColor)
            {
                refreshView.SetBackgroundColor(pullBackgroundColor, aColor, pullArrowImage);
                loadMoreView.SetBackgroundColor(pullBackgroundColor, aColor, pullArrowImage);

                pullTextColor = aColor;
            }
        }

        //刷新时间
        private void SetPullLastRefreshDate(DateTime? aDate)
        {
            // Null refreshes the date with the no-argument overload; any other value is passed on.
            if (aDate == null)
            {
                refreshView.RefreshLastUpdatedDate();
            }
            else
            {
                refreshView.RefreshLastUpdatedDate(aDate);
            }
        }


        //开始刷新
        class PullTableViewDelegate : YPRefreshTableDelegate
        {
            public override void PullTableViewDidTriggerRefresh(YPPullTableView pullTableView)
            {
                // Clears the refreshing flag through AppCM.RunAfterDelay with a delay argument of
                // 10; the loading-more flag below is cleared with 0.
                AppCM.RunAfterDelay(() => pullTableView.PullTableIsRefreshing = false, 10);

            }

            public override void PullTableViewDidTriggerLoadMore(YPPullTableView pullTableView)
            {
                AppCM.RunAfterDelay(() => { pullTableView.PullTableIsLoadingMore = false; }, 0);

            }
        }

        class PullTableHeaderDelegate : YPRefreshTableHeaderDelegate
        {
            private YPPullTableView owner;
            public PullTableHeaderDelegate(YPPullTableView owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// A released pull on the header becomes a call to the owner's abstract refresh method.
            /// </summary>
            public override void YPRefreshTableHeaderDidTriggerRefresh(YPRefreshTableHeaderView view)
            {
                owner.PullTableViewDidTriggerRefresh();
            }

        }

        class PullTableFooterDelegate : LoadMoreTableFooterDelegate
        {
            private YPPullTableView owner;
            public PullTableFooterDelegate(YPPullTableView owner)
            {
                this.owner = owner;
            }


            /// <summary>
            /// Does the same for the footer and the abstract load-more method.
            /// </summary>
            public override void LoadMoreTableFooterDidTriggerLoadMore(YPLoadMoreTableFooterView view)
            {
                owner.PullTableViewDidTriggerLoadMore();
            }

        }
    }
}
