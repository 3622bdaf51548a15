/*
 * Table cell for a scrolling ad strip with a title and a page control, loaded from the
 * NewsMainRollAdTableViewCell nib. The nib and reuse Key are created once per type. Public getters
 * expose the scroll view and title label to the code that fills the cell.
 */
using Foundation;
using System;
using UIKit;
using CoreGraphics;

using ALVOVIA.Model;

using SDWebImage;

namespace ALVOVIA
{
    [Register("NewsMainRollAdTableViewCell")]
    public class NewsMainRollAdTableViewCell : UITableViewCell
    {
        public static readonly NSString Key = new NSString("NewsMainRollAdTableViewCell");
        public static readonly UINib Nib;

		public UIScrollView SvMainRollAd
		{
			get{return svMainRollAd;}
		}

		public UILabel LNewsTitle
		{
			get{return lNewsTitle;}
		}

        static NewsMainRollAdTableViewCell()
        {
			Nib = UINib.FromName("NewsMainRollAdTableViewCell", NSBundle.MainBundle);
        }

        /// <summary>
        /// Runs when the native side creates the cell, for example from the nib. It logs its hash
        /// code and turns off selection highlighting.
        /// </summary>
        public NewsMainRollAdTableViewCell(IntPtr handle) : base(handle)
        {
            Console.WriteLine("NewsMainRollAdTableViewCell=" + this.GetHashCode());
            this.SelectionStyle = UITableViewCellSelectionStyle.None;

            
            
        }

        [Outlet]
        UILabel lNewsTitle { get; set; }

        [Outlet]
        YPPageControl pageControl { get; set; }

        [Outlet]
        UIScrollView svMainRollAd { get; set; }

        /// <summary>
        /// Disposes and clears each of the three outlets that is set.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (lNewsTitle != null)
            {
                lNewsTitle.Dispose();
                lNewsTitle = null;
            }

            if (pageControl != null)
            {
                pageControl.Dispose();
                pageControl = null;
            }

            if (svMainRollAd != null)
            {
                svMainRollAd.Dispose();
                svMainRollAd = null;
            }
        }
    }
}
