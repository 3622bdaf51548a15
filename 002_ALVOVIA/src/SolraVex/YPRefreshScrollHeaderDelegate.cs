/*
 * Abstract callback that a YPRefreshScrollHeaderView calls on its _delegate when it enters the
 * Loading state.
 */
using Foundation;
using UIKit;

namespace SolraVex
{
    public abstract class YPRefreshScrollHeaderDelegate
    {
        public abstract void YPRefreshScrollHeaderDidTriggerRefresh(YPRefreshScrollHeaderView view);

        protected YPRefreshScrollHeaderDelegate()
        {
        }
    }
}
