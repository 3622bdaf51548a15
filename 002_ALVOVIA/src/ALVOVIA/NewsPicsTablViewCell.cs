/*
 * Table cell showing a title and three images, loaded from the NewsPicsTablViewCell nib. The
 * static constructor loads the nib once and Key names the cell for reuse. Read-only properties
 * hand the label and image views to the code that fills the cell.
 */
using Foundation;
using System;
using UIKit;

namespace ALVOVIA
{
    [Register("NewsPicsTablViewCell")]
    public class NewsPicsTablViewCell : UITableViewCell
    {
        public static readonly NSString Key = new NSString("NewsPicsTablViewCell");
        public static readonly UINib Nib;

		public UILabel LTitle
		{
			get{return this.lTitle;}
		}

		public UIImageView ImvTitle1
		{
			get{ return this.imvTitle1;}
		}

		public UIImageView ImvTitle2
		{
			// Reads the outlet spelled imvTItle2; the property and the outlet differ in case.
			get{return this.imvTItle2;}
		}

		public UIImageView ImvTitle3
		{
			get{return this.imvTitle3;}
		}

        static NewsPicsTablViewCell()
        {
			Nib = UINib.FromName("NewsPicsTablViewCell", NSBundle.MainBundle);
        }

        /// <summary>
        /// Native-handle constructor: logs the instance hash code and turns off selection
        /// highlighting.
        /// </summary>
        public NewsPicsTablViewCell(IntPtr handle) : base(handle)
        {
            Console.WriteLine("NewsPicsTablViewCell=" + this.GetHashCode());
            this.SelectionStyle = UITableViewCellSelectionStyle.None;
        }

        [Outlet]
        UIImageView imvTitle1 { get; set; }

        [Outlet]
        UIImageView imvTItle2 { get; set; }

        [Outlet]
        UIImageView imvTitle3 { get; set; }

        [Outlet]
        UILabel lTitle { get; set; }

        /// <summary>
        /// Each non-null outlet is disposed and set to null.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (imvTitle1 != null)
            {
                imvTitle1.Dispose();
                imvTitle1 = null;
            }

            if (imvTItle2 != null)
            {
                imvTItle2.Dispose();
                imvTItle2 = null;
            }

            if (imvTitle3 != null)
            {
                imvTitle3.Dispose();
                imvTitle3 = null;
            }

            if (lTitle != null)
            {
                lTitle.Dispose();
                lTitle = null;
            }
        }
    }
}
