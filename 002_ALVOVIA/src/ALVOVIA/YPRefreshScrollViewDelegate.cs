/*
 * Base class with a virtual PullScrollViewDidTriggerRefresh that does nothing; a subclass can
 * override it to handle a refresh triggered by a YPPullScrollView.
 */
using Foundation;
using UIKit;


using ALVOVIA;
using ALVOVIA.Common;
using ALVOVIA.BLL;

using CoreGraphics;

namespace ALVOVIA
{
    public class YPRefreshScrollViewDelegate
    {
        public YPRefreshScrollViewDelegate()
        {
        }

        public virtual void PullScrollViewDidTriggerRefresh(YPPullScrollView PullScrollView)
        {
        }
    }
}
