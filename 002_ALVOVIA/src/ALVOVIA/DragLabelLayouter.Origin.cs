using CoreGraphics;

namespace ALVOVIA
{
    public partial class DragLabelLayouter
    {
        /// <summary>
        /// Top-left corner of the label at that place in its group: ColNum labels a row, rows 30 + 10 points apart.
        /// </summary>
        public CGPoint GetOrigin(int index)
        {
            return new CGPoint(margin_left + (index % ColNum) * label_width, margin_top + (index / ColNum) * (label_height + margin_v));
        }
    }
}
