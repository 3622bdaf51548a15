using UIKit;

using CoreGraphics;
using Foundation;
using CoreAnimation;



using ALVOVIA;
using ALVOVIA.Common;
using ALVOVIA.BLL;



namespace ALVOVIA
{
    /// <summary>
    /// @约定:delegate就是method的类名
    /// </summary>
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
