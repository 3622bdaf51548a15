/*
 * Forwards the table's drag and scroll events to the header and footer views of the
 * YPPullTableView given at construction.
 */
using UIKit;

namespace SolraVex
{
    public abstract class PullTableViewSource : UITableViewSource
    {
        YPPullTableView pullTableView;
        public PullTableViewSource(YPPullTableView tableView)
        {
            pullTableView = tableView;
        }

        public override void DraggingStarted(UIScrollView scrollView)
        {
            pullTableView.refreshView.YPRefreshScrollViewWillBeginDragging(scrollView);
        }

        public override void Scrolled(UIScrollView scrollView)
        {
            pullTableView.refreshView.YPRefreshScrollViewDidScroll(scrollView);
            // The footer receives scroll events only once the view is past the bottom of the
            // content: with content 1000 points high and bounds of 600, only at offsets above 400.
            if (pullTableView.ContentOffset.Y > pullTableView.ContentSize.Height - pullTableView.Bounds.Size.Height) { pullTableView.loadMoreView.EgoRefreshScrollViewDidScroll(scrollView); }
        }

        //拖动结束
        public override void DraggingEnded(UIScrollView scrollView, bool willDecelerate)
        {
            pullTableView.refreshView.YPRefreshScrollViewDidEndDragging(scrollView);
            // A release also needs content at least as tall as the view, so a short table never
            // triggers loading more.
            if(pullTableView.ContentSize.Height - pullTableView.Bounds.Size.Height>=0)
            if (pullTableView.ContentOffset.Y > pullTableView.ContentSize.Height - pullTableView.Bounds.Size.Height) { pullTableView.loadMoreView.EgoRefreshScrollViewDidEndDragging(scrollView); }
        }

    }
}
