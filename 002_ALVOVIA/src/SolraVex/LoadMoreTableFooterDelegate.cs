/*
 * Callback the load-more footer calls when a pull past its trigger is released.
 */
namespace SolraVex
{
    public abstract class LoadMoreTableFooterDelegate
    {
        public abstract void LoadMoreTableFooterDidTriggerLoadMore(YPLoadMoreTableFooterView view);
    }
}
