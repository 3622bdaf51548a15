/*
 * Callbacks a pull table can raise when a refresh or a load-more is triggered.
 */
namespace SolraVex
{
    public abstract class YPRefreshTableDelegate
    {
        public abstract void PullTableViewDidTriggerRefresh(YPPullTableView pullTableView);
        public abstract void PullTableViewDidTriggerLoadMore(YPPullTableView pullTableView);
    }
}
