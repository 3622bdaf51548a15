using UIKit;

namespace SolraVex
{
    public abstract partial class YPPullTableView
    {
        private void RemoveRefreshView()
        {
            refreshView.RemoveFromSuperview();
        }

        private void RemoveLoadMoreView()
        {
            loadMoreView.RemoveFromSuperview();
        }
    }

    public static class ImageUtil
    {
        /// <summary>
        /// The bundle's PNG of that name (without ".png"), or null.
        /// </summary>
        public static UIImage LoadPNGImage(string name)
        {
            return UIImage.FromFile(name + ".png");
        }
    }
}
