/*
 * Callback the refresh header calls when a pull past its trigger is released.
 */
namespace SolraVex
{
    public abstract class YPRefreshTableHeaderDelegate
    {
        public abstract void YPRefreshTableHeaderDidTriggerRefresh(YPRefreshTableHeaderView view);
    }
}
