/*
 * Table cell for a single news item with a title, an image and a summary label, built from the
 * NewsTableViewCell nib. Nib and Key are static and created once. The getters expose the outlets
 * so a data source can fill them.
 */
using Foundation;
using System;
using UIKit;

using msgLib;

using ALVOVIA.Model;

using SDWebImage;

namespace ALVOVIA
{
    [Register("NewsTableViewCell")]
    public class NewsTableViewCell : UITableViewCell
    {
        public static readonly NSString Key = new NSString("NewsTableViewCell");
        public static readonly UINib Nib;

		public UILabel LTitle { get { return lTitle; } }
		public UIImageView ImvTitle { get { return imvTitle; } }
		public UILabel LZhaiYao { get { return lZhaiYao; } }

		static NewsTableViewCell()
        {
			Nib = UINib.FromName("NewsTableViewCell", NSBundle.MainBundle);
        }

        /// <summary>
        /// Used when the native side creates the cell; it logs its hash code and disables selection
        /// highlighting.
        /// </summary>
        public NewsTableViewCell(IntPtr handle) : base(handle)
        {
            Console.WriteLine("NewsTableViewCell=" + this.GetHashCode());
            this.SelectionStyle = UITableViewCellSelectionStyle.None;
        }

        [Outlet]
        UIImageView imvTitle { get; set; }

        [Outlet]
        UILabel lTitle { get; set; }

        [Outlet]
        UILabel lZhaiYao { get; set; }

        /// <summary>
        /// Disposes and clears every outlet that is set.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (imvTitle != null)
            {
                imvTitle.Dispose();
                imvTitle = null;
            }

            if (lTitle != null)
            {
                lTitle.Dispose();
                lTitle = null;
            }

            if (lZhaiYao != null)
            {
                lZhaiYao.Dispose();
                lZhaiYao = null;
            }
        }
    }

}
