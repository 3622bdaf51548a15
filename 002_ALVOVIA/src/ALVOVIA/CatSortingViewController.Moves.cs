using System.Linq;
using CoreGraphics;
using ALVOVIA.Model;

namespace ALVOVIA
{
    public partial class CatSortingViewController
    {
        /// <summary>
        /// The selected labels take the top of the screen, the unselected ones the scroll view below.
        /// </summary>
        public override void LoadView()
        {
            base.LoadView();
            var size = View.Bounds.Size;
            vwSelected.Frame = new CGRect(10, 0, size.Width - 20, 240);
            svwUnSelected.Frame = new CGRect(0, 250, size.Width, size.Height - 250);
        }

        DraggableLabel NewLabel(all_article_cat_resp item)
        {
            var view = new DraggableLabel(CGRect.Empty);
            view.ID = item.column_id;
            view.InitLabel(item.name, item.column_id, true, new CatEditDraggableLabelDelegate(this));
            return view;
        }

        CGPoint CenterInView(DraggableLabel label)
        {
            return label.Superview.ConvertPointToView(label.Center, View);
        }

        /// <summary>
        /// Above the unselected scroll view.
        /// </summary>
        internal bool InSelectedArea(DraggableLabel label)
        {
            return CenterInView(label).Y < svwUnSelected.Frame.Y;
        }

        /// <summary>
        /// The other selected label under the centre of this one.
        /// </summary>
        internal DraggableLabel SelectedLabelAt(DraggableLabel label)
        {
            var center = CenterInView(label);
            return selLabels.FirstOrDefault(l => l != label && l.Frame.Contains(center));
        }

        /// <summary>
        /// An unselected label joins the selected ones at the end, a selected one dropped on another swaps with it,
        /// any other selected one goes to the end of the unselected ones.
        /// </summary>
        internal void MoveDroppedLabel(DraggableLabel label, DraggableLabel dest)
        {
            if (unselLabels.Contains(label))
            {
                ExchangeSelectedLabel(null, label);
            }
            else if (dest != null)
            {
                ExchangeSelectedLabel(label, dest);
            }
            else
            {
                selLabels.Remove(label);
                unselLabels.Add(label);
                label.Frame = svwUnSelected.ConvertRectFromView(label.Frame, label.Superview);
                svwUnSelected.Add(label);
                ReAlignLabel(vwSelected, null, selLabels);
            }
            ReAlignLabel(vwSelected, null, unselLabels);
            svwUnSelected.ContentSize = new CGSize(svwUnSelected.Frame.Width, layouter.GetOrigin(unselLabels.Count).Y + 3 * layouter.margin_v);
        }
    }
}
