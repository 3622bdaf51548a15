using System;
using UIKit;

namespace ALVOVIA
{
    /// <summary>
    /// Grid settings for tag labels: 10-point margins and gaps, 30-point height, width shared by
    /// ColNum columns.
    /// </summary>
    public partial class DragLabelLayouter
    {
        /// <summary>
        /// 分栏数
        /// </summary>
        public static int ColNum = 0;
        /// <summary>
        /// 左边距
        /// </summary>
        public nfloat margin_left;
        /// <summary>
        /// 上边距
        /// </summary>
        public nfloat margin_top;
        /// <summary>
        /// 标签宽
        /// </summary>
        public nfloat label_width;
        /// <summary>
        /// 标签高
        /// </summary>
        public nfloat label_height;
        /// <summary>
        /// 水平间距
        /// </summary>
        public nfloat margin_h;
        /// <summary>
        /// 垂直间距
        /// </summary>
        public nfloat margin_v;


        public DragLabelLayouter(UIView thisView, UIView superView)
        {

            margin_left = 10;
            margin_top = 10;
            ColNum = AlvoViaDelegate.XAlign;
            label_height = 30;
            // ColNum comes from AlvoViaDelegate.XAlign; if it is zero this divides by zero. With a
            // 320-point view and 4 columns each label is (320 - 20) / 4 = 75 points wide.
            label_width = (superView.Bounds.Width - margin_left * 2) / ColNum;
            margin_h = 10;
            margin_v = 10;

        }





    }
}
