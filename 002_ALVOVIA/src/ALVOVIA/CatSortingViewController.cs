/*
 * Lets the user choose and reorder article categories by dragging or double-tapping labels between
 * two groups. Selected labels are children of the controller's view; unselected ones live inside
 * the scroll view svwUnSelected. ViewDidLoad splits the stored category list by is_select, builds
 * one DraggableLabel per category and lays the labels out with a DragLabelLayouter. Each label
 * reports drops and taps to its own CatEditDraggableLabelDelegate, which checks the count limits
 * and calls back into the controller. The order of selLabels and unselLabels is the display order:
 * ReAlignLabel recomputes positions from it after every change, and SaveSortOrder writes it to the
 * database when the right bar button is pressed.
 */
using Foundation;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using ALVOVIA.Model;
using System.Linq;
using SolraVex;
using UIKit;
using CoreGraphics;
using System.Threading.Tasks;
using MBProgressHUD;

namespace ALVOVIA
{
    [Register("CatSortingViewController")]
    public partial class CatSortingViewController : BaseViewController
    {
        /// <summary>
        /// Lower bound on the selected group. Drags and double taps that would take a selected
        /// label out are refused while the group holds this many or fewer, so with exactly 4
        /// selected, removing one shows a toast instead.
        /// </summary>
        public static int MinSelectedCatCount = 4;
        //! 最大栏目数
        public static int MaxSelectedCatCount = 0;
        /// <summary>
        /// Split from the stored list by is_select: rows with 1 go here and rows with 0 go to
        /// unselCatList; rows with any other value end up in neither list.
        /// </summary>
        public List<all_article_cat_resp> selCatList;
        public List<all_article_cat_resp> unselCatList;

        /// <summary>
        /// List order is display order: ReAlignLabel places each label by its index, and
        /// SaveSortOrder stores that index as sort_id.
        /// </summary>
        public List<DraggableLabel> selLabels { get; set; }

        public List<DraggableLabel> unselLabels { get; set; }

        /// <summary>
        /// Created once in ViewDidLoad and used to place the labels of both groups.
        /// </summary>
        public DragLabelLayouter layouter;
        // 点击放置栏目的id 
        public string LastMoveCatId;

        #region  view的geter方法
        private static bool UserInterfaceIdiomIsPhone
        {
            get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
        }
        #endregion
        public CatSortingViewController()
        {
        }
        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
        }
        public override void DidReceiveMemoryWarning()
        {
            base.DidReceiveMemoryWarning();
        }
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // 添加导航栏事件

            this.NavigationItem.RightBarButtonItem = new UIBarButtonItem(UIImage.FromBundle("lanmu_bianji"), UIBarButtonItemStyle.Plain, new EventHandler(this.SaveSortOrder));
            // 获取所有的分类列表
            var catList = DataAccess.GetArticleCatList();
            selCatList = catList.Where(p => p.is_select == 1).ToList();
            unselCatList = catList.Where(p => p.is_select == 0).ToList();
            // Records how many categories start selected. The loop that follows rewrites the
            // unselected rows with sort ids just past that count, so with 5 selected and 3
            // unselected they get 6, 7 and 8 in list order, matching the numbering SaveSortOrder
            // uses.
            MaxSelectedCatCount = selCatList.Count;
            // 
            for (int i = MaxSelectedCatCount + 1; i <= MaxSelectedCatCount + unselCatList.Count; i++)
                ZenbeTec.Base.DbManager.Instance.Update(new article_cat { column_id = ((all_article_cat_resp)unselCatList[i - MaxSelectedCatCount - 1]).column_id, sort_id = i, is_select = 0 });

            selLabels = new List<DraggableLabel>();
            unselLabels = unselCatList.Select(p => NewLabel(p)).ToList();
            // Both arguments are svwUnSelected, so label width comes from that scroll view's
            // bounds, and the same width is used for the selected labels.
            layouter = new DragLabelLayouter(svwUnSelected, svwUnSelected);

            //获取已选择的栏目
            foreach (var item in selCatList)
            {
                var view = new DraggableLabel(new CGRect(0, 0, layouter.label_width, layouter.label_height));

                view.ID = item.column_id;
                // Each label gets its own delegate instance, so the double-tap state kept in that
                // delegate is tracked per label.
                view.InitLabel(item.name, item.column_id, true, new CatEditDraggableLabelDelegate(this));
                selLabels.Add(view);


            }


            // The unselected labels live in the svwUnSelected scroll view.
            foreach (var label in unselLabels)
            {
                // The animated layout pass below overwrites this frame, so the converted value
                // only holds until then. Adding the label to svwUnSelected makes its frame
                // relative to that scroll view.
                var rect = this.View.ConvertRectFromView(label.Frame, this.svwUnSelected);
                lock (this)
                {
                    label.Frame = rect;
                    this.svwUnSelected.Add(label);
                }
            }

            foreach (var label in selLabels)
            {
                var rect = this.View.ConvertRectFromView(label.Frame, vwSelected);
                lock (this)
                {
                    label.Frame = rect;
                    // Because these labels belong to the controller's view and not to vwSelected,
                    // their frames are in the view's coordinates.
                    this.View.Add(label);
                }
            }



            // Frame and border changes made before CommitAnimations animate together over 0.5
            // seconds with an ease-in curve.
            UIView.BeginAnimations("Animatetest");
            UIView.SetAnimationCurve(UIViewAnimationCurve.EaseIn);
            UIView.SetAnimationDuration(0.5);
            var unSelContentSize = svwUnSelected.ContentSize;
            var selContentSize = vwSelected.Frame;

            var unSelLabelsFrame = new CGRect(0, 0, unSelContentSize.Width, unSelContentSize.Height - 50);
            // Inset by margin_left on both sides; its X, Y and width become vwSelected's frame
            // below.
            var selLabelsFrame = new CGRect(layouter.margin_left, 0, selContentSize.Width - layouter.margin_left * 2, selContentSize.Height);

            foreach (var label in unselLabels)
            {
                var pos = layouter.GetOrigin(unselLabels.IndexOf(label));

                // A border width of 5 marks a highlighted label. It is set when a label is moved
                // into the selected group and goes back to the normal 1-point grey border here.
                if (label.Layer.BorderWidth == 5)
                {
                    label.Layer.BorderWidth = 1;
                    label.Layer.BorderColor = AppCM.HexStringToColor("#404040").CGColor;
                }
                label.Frame = new CGRect(pos.X, pos.Y, layouter.label_width, layouter.label_height);
            }

            foreach (var label in selLabels)
            {
                var pos = layouter.GetOrigin(selLabels.IndexOf(label));

                label.Frame = new CGRect(pos.X, pos.Y, layouter.label_width, layouter.label_height);

            }


            var unSelLabellastItem = unselLabels.LastOrDefault();
            var selvLabellastItem = selLabels.LastOrDefault();

            // Height runs to the last label's top plus three vertical margins. With the last label
            // at y = 120 and margin_v of 10 it is 150; with no labels it is 30.
            svwUnSelected.ContentSize = new CGSize(unSelLabelsFrame.Width, (unSelLabellastItem != null ? unSelLabellastItem.Frame.Location.Y : 0) + 3 * layouter.margin_v);
            vwSelected.Frame = new CGRect(selLabelsFrame.X, selLabelsFrame.Y,
                   selLabelsFrame.Width, (selvLabellastItem != null ? selvLabellastItem.Frame.Location.Y : 0) + 3 * layouter.margin_v);

            UIView.CommitAnimations();




        }

        public override void ViewWillUnload()
        {
        }

        #region 私有方法

        /// <summary>
        /// 已选栏目两两未知交换
        /// </summary>
        /// <param name="theSelectedLabel"></param>
        /// <param name="destLabel"></param>
        void ExchangeSelectedLabel(DraggableLabel theSelectedLabel, DraggableLabel destLabel)
        {
            int theSelectedLabelIndex = 0;
            int destLabelIndex = 0;

            // A null first argument means destLabel comes from the unselected group and is being
            // added. Otherwise both labels are selected and swap places.
            if (theSelectedLabel == null)
            {// 如果是未选栏目放置到已选栏目

                // 将未选中栏目移除
                destLabel.Layer.BorderWidth = 5;
                destLabel.Layer.BorderColor = AppCM.HexStringToColor("#666666").CGColor;
                var orginCenter = destLabel.Center;
                destLabel.Center = vwSelected.Center;
                destLabel.Frame = new CGRect(orginCenter.X, orginCenter.Y, layouter.label_width, 0);
                // The label is removed from the unselected list before being added to the
                // controller's view. Adding it there also takes it out of svwUnSelected, since a
                // view has only one superview.
                this.unselLabels.Remove(destLabel);
                destLabel.Frame = this.View.ConvertRectFromView(destLabel.Frame, vwSelected);
                this.View.Add(destLabel);

                // Added at the end of the selected labels, which are then laid out again.
                selLabels.Add(destLabel);
                var tempVier = vwSelected;
                ReAlignLabel(tempVier, null, selLabels);

                #region  当最后一栏移动后  还留在后面 得向前 移动  showCatID
                // Searches from the end for the label's ID. The label was just appended, so with a
                // non-empty ID it is found at the last index; with an empty ID the index stays 0.
                int classindex = 0;
                // 如果是最后一个，那么变成（forth，space）下一栏
                int count = selLabels.Count;
                if (!string.IsNullOrEmpty(destLabel.ID) && count > 0)
                {
                    for (int i = count - 1; i >= 0; i--)
                    {
                        if (((DraggableLabel)selLabels[i]).ID == destLabel.ID)
                        {
                            classindex = i;
                            break;
                        }
                    }
                }

                // If the category screen was showing this same category, its index and current
                // label move to the last slot, where the label now sits; with 6 selected labels,
                // Idx becomes 5.
                if (classindex == selLabels.Count - 1)
                {
                    if (AppCM.PCurrentArticleCat != null)
                    {
                        ArticleCatViewController parent = AppCM.PCurrentArticleCat;

                        if (parent.CurriDraggableLabel.ID == destLabel.ID)
                        {

                            parent.Idx = selLabels.Count - 1;
                            parent.CurriDraggableLabel = selLabels[parent.Idx];
                            AppCM.PCurrentArticleCat.ShowSwitchItemID = ((DraggableLabel)selLabels[parent.Idx]).ID;
                        }
                    }


                }
                #endregion
            }
            else
            {
                // 移动
                foreach (var gest in theSelectedLabel.GestureRecognizers)
                    gest.Cancel();

                foreach (var gest in destLabel.GestureRecognizers)
                    gest.Cancel();

                // Finds both positions by ID; if an ID is missing, its index stays 0.
                for (int i = 0; i < selLabels.Count; i++)
                {
                    var label = selLabels[i] as DraggableLabel;

                    if (label.ID == theSelectedLabel.ID)
                        theSelectedLabelIndex = i;
                    else if (label.ID == destLabel.ID)
                        destLabelIndex = i;


                }

                // Swapping the list entries is what changes the order. For a label at index 2
                // dropped on one at index 5, the two trade indices, and ReAlignLabel moves each
                // label to the other's slot.
                SwapItem(selLabels, theSelectedLabelIndex, destLabelIndex);

                // The dragged label briefly takes the target's center and then gets its own center
                // back, while destLabel's center is converted into the controller view's
                // coordinates. The final positions of both come from ReAlignLabel.
                var orginCenter = theSelectedLabel.Center;
                theSelectedLabel.Center = destLabel.Center;

                // 确保中心点在父视图的坐标系中不变
                destLabel.Center = this.View.ConvertPointFromView(destLabel.Center, destLabel.Superview);
                this.View.BringSubviewToFront(theSelectedLabel);
                theSelectedLabel.Center = orginCenter;

                // 确保中心点在父视图的坐标系中不变

                var tempView = vwSelected;
                // Nothing is removed: both labels stay and are laid out in their new order.
                ReAlignLabel(tempView, null, selLabels);
            }
        }

        /// <summary>
        /// 重新计算位置并更新栏目
        /// </summary>
        void ReAlignLabel(UIView ownerView, DraggableLabel removeLabel, List<DraggableLabel> labels)
        {
            // List.Remove with null removes nothing, which is how callers that pass null keep
            // every label.
            labels.Remove(removeLabel);

            // 获取tabbar并移动到最前
            var switchTitleTabbar = (SwitchTitleTabbarView)AppCM.FindView(typeof(SwitchTitleTabbarView), AlvoViaDelegate.PWindow);
            if (switchTitleTabbar != null)
            {
                AlvoViaDelegate.PWindow.BringSubviewToFront(switchTitleTabbar);
            }

            // 移动父视图
            this.View.BringSubviewToFront(ownerView);


            foreach (var label in labels)
            {
                if (label.Layer.BorderWidth == 5)
                {
                    label.Layer.BorderWidth = 1;
                    label.Layer.BorderColor = AppCM.HexStringToColor("#404040").CGColor;
                }
            }

            foreach (var label in selLabels)
            {
                if (label.Layer.BorderWidth == 5)
                {
                    label.Layer.BorderWidth = 1;
                    label.Layer.BorderColor = AppCM.HexStringToColor("#404040").CGColor;
                }
            }


            // Positions come from layouter.GetOrigin for each label's index, so moving an entry in
            // the list moves the label on screen.
            foreach (var label in labels)
            {
                var pos = layouter.GetOrigin(labels.IndexOf(label));
                label.Frame = new CGRect(pos.X, pos.Y, layouter.label_width, layouter.label_height);

            }

            var contentSize = svwUnSelected.ContentSize;
            var selContentSize = ownerView.Frame;
            var selvWlastItem = selLabels.LastOrDefault();

            // The unselected content runs to the row after the last unselected label.
            svwUnSelected.ContentSize = new CGSize(contentSize.Width, layouter.GetOrigin(unselLabels.Count).Y + 3 * layouter.margin_v);
            // vwSelected keeps ownerView's origin and width and takes its height from the last
            // selected label's top plus three vertical margins.
            vwSelected.Frame = new CGRect(selContentSize.X, selContentSize.Y,
                selContentSize.Width, selvWlastItem.Frame.Location.Y + 3 * layouter.margin_v);
        }

        /// <summary>
        /// 交换集合中2个索引的位置
        /// </summary>
        /// <param name="list"></param>
        /// <param name="idx1"></param>
        /// <param name="idx2"></param>
        void SwapItem(List<DraggableLabel> list, int idx1, int idx2)
        {
            // Equal indices leave the list unchanged; an index outside the list throws
            // ArgumentOutOfRangeException.
            var temp = list[idx1];
            list[idx1] = list[idx2];
            list[idx2] = temp;
        }
        #endregion

        [Outlet]
        UIScrollView svwUnSelected { get; set; }

        [Outlet]
        UIView vwSelected { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (svwUnSelected != null)
            {
                svwUnSelected.Dispose();
                svwUnSelected = null;
            }

            if (vwSelected != null)
            {
                vwSelected.Dispose();
                vwSelected = null;
            }
        }

        private void SaveSortOrder(object sender, EventArgs e)
        {
            // The HUD starts 64 points down, leaving the top bar area uncovered, and removes
            // itself from the view when hidden.
            MTMBProgressHUD LoadAnimation = new MTMBProgressHUD(this.View)
            {
                Frame = new CGRect(0, 64, View.Frame.Width, View.Frame.Height - 64),
                RemoveFromSuperViewOnHide = true,
                Mode = MBProgressHUDMode.Indeterminate,

            };
            LoadAnimation.LabelText = "排序保存中...";
            View.AddSubview(LoadAnimation);

            LoadAnimation.Show(true);

            // Copies selLabels into a local array that shadows the property for the rest of the
            // method. The loop below stores each selected category with its index as sort_id and
            // is_select set to 1.
            DraggableLabel[] selLabels = this.selLabels.ToArray();

            // 更新数据库
            for (int i = 0; i < selLabels.Length; i++)
                ZenbeTec.Base.DbManager.Instance.Update(new article_cat() { sort_id = i, column_id = selLabels[i].ID, is_select = 1 });

            // Unselected categories follow with sort ids starting at the selected count plus 1.
            // With 5 selected they get 6, 7 and so on, leaving 5 unused, which matches the
            // numbering ViewDidLoad writes.
            IEnumerable<DraggableLabel> unselLabelsArray = this.unselLabels.Select(p => p);
            for (int i = 0; i < unselLabelsArray.Count(); i++)
            {
                ZenbeTec.Base.DbManager.Instance.Update(new article_cat()
                {
                    sort_id = i + selLabels.Length + 1,
                    column_id = unselLabelsArray.ToArray()[i].ID,
                    is_select = 0
                });

            }

            //标记重新加载
            if (AppCM.PCurrentArticleCat != null)
                AppCM.PCurrentArticleCat.ShowReloadData = true;
            // The HUD is hidden as soon as the update calls return. ShowReloadData, set just
            // above, tells the open category screen to reload with the new order.
            LoadAnimation.Hide(true);
            AlvoViaDelegate.ToastMsg("保存成功!", 3);


        }

        /// <summary>
        /// Handles one label's drag end and taps. It holds a reference to the controller and reads
        /// and changes the controller's label lists through it.
        /// </summary>
        private class CatEditDraggableLabelDelegate : DraggableLabelDelegate
        {
            /// <summary>
            /// True from an arming tap until either a second tap or the timeout clears it;
            /// _armedTaps numbers the arming taps.
            /// </summary>
            bool _currentDragLabelActive;
            int _armedTaps;

            public CatEditDraggableLabelDelegate(CatSortingViewController owner)
            {
                this.owner = owner;

            }


            /// <summary>
            /// The label must end at or below the top of vwSelected, measured in the controller
            /// view's coordinates; otherwise it goes back to where the drag started.
            /// </summary>
            public override void DraggableLabelDragEnd(DraggableLabel label)
            {
                var unSeLabelCount = CatSortingViewController.MinSelectedCatCount;
                // dest is the selected label under the dropped one, if any, as returned by the
                // controller's SelectedLabelAt.
                var dest = owner.SelectedLabelAt(label);

                if (unSeLabelCount > 0 && owner.View.ConvertRectFromView(label.Frame, label.Superview).Y >= owner.vwSelected.Frame.Y)
                {

                    var seLableCount = owner.selLabels.Count;

                    if (owner.unselLabels.Contains(label) && owner.InSelectedArea(label) && seLableCount >= ApiGlobal.UserCatSelectedMax)
                    {
                        AlvoViaDelegate.ToastMsg(String.Format("最多选择{0}项哦~", ApiGlobal.UserCatSelectedMax), 3);
                        // A full selected group takes no more labels.
                        label.Center = label.DragOriginCenter;
                    }
                    else if (dest == null && owner.selLabels.Contains(label) && !owner.InSelectedArea(label) && seLableCount <= MinSelectedCatCount)
                    {
                        // A selected label dropped outside the selected area, and not onto another
                        // label, would shrink the group below the minimum, so it is sent back.
                        AlvoViaDelegate.ToastMsg(String.Format("至少选择{0}项哦~", MinSelectedCatCount), 3);
                        label.Center = label.DragOriginCenter;
                    }
                    else if (dest != null || owner.selLabels.Contains(label) != owner.InSelectedArea(label))
                    {// 处理拖放到未选栏目时错误放置到发起点
                        // Reached when the drop lands on a selected label, or when the label lands
                        // in the group it does not belong to: a selected label outside the
                        // selected area, or an unselected one inside it.
                        AlvoViaDelegate.ToastMsg(String.Format("已定义到常看频道里了，双击可返回开头"), 3);
                        owner.MoveDroppedLabel(label, dest);
                    }
                    else
                        label.Center = label.DragOriginCenter;
                }
                else
                {// 未定义到选择项目里
                    label.Center = label.DragOriginCenter;
                }
            }

            public override void DraggableLabelDidTouchedInSide(DraggableLabel label)
            {
                // The first tap only arms the flag; a second tap on the same label before the
                // delay runs out performs the action.
                if (!_currentDragLabelActive)
                {
                    _currentDragLabelActive = true;
                    // The reset runs on the main thread and only for the tap that armed the flag.
                    var armed = ++_armedTaps;
                    // With taps at 0, 100 and 250 ms: the first arms with number 1, the second
                    // acts and clears the flag, and the third arms with number 2. The first
                    // timeout at 300 ms then sees a different number and leaves the flag set until
                    // the second timeout at 550 ms.
                    Task.Delay(300).ContinueWith(t => owner.BeginInvokeOnMainThread(() =>
                    {
                        if (armed == _armedTaps) _currentDragLabelActive = false;
                    }));

                }
                else
                {
                    _currentDragLabelActive = false;
                    // An unselected label joins the selected group only while that group holds
                    // fewer than 2 × CatetoryRowNum labels.
                    if (owner.unselLabels.Contains(label) && owner.selLabels.Count < 2 * ArticleCatViewController.CatetoryRowNum)
                    {
                        owner.MoveDroppedLabel(label, null);

                    }
                    else if (owner.selLabels.Contains(label))
                    {
                        // A selected label leaves only while the group is larger than
                        // MinSelectedCatCount; with 4 selected and a minimum of 4, the toast below
                        // is shown instead.
                        if (CatSortingViewController.MinSelectedCatCount < owner.selLabels.Count)
                        {
                            owner.MoveDroppedLabel(label, null);
                        }
                        else
                        {
                            AlvoViaDelegate.ToastMsg(String.Format("至少选择{0}项哦~", MinSelectedCatCount), 1);
                        }
                    }
                    else
                    {
                        // For a label in neither list, its position among the selected labels is
                        // looked up by ID and is -1 when absent.
                        var classindex = owner.selLabels.FindIndex((t) => t.ID == label.ID);
                        if (owner.ParentViewController is NavControllerBase)
                        {
                            if (owner.ParentViewController.ChildViewControllers.Length > 0)
                            {
                                ArticleCatViewController articleCatControl = null;
                                // If several category screens are children, the last one found is
                                // used.
                                foreach (UIViewController c in owner.ParentViewController.ChildViewControllers)
                                    if (c is ArticleCatViewController)
                                        articleCatControl = (ArticleCatViewController)c;

                                // Only a category screen among the children, and a label still selected, is switched.
                                if (articleCatControl != null && classindex >= 0)
                                {
                                    articleCatControl.Idx = classindex;
                                    articleCatControl.CurriDraggableLabel = (DraggableLabel)owner.selLabels[classindex];
                                    if (AppCM.PCurrentArticleCat != null)
                                        AppCM.PCurrentArticleCat.ShowSwitchItemID = ((DraggableLabel)owner.selLabels[classindex]).ID;
                                }
                            }

                            UIView.BeginAnimations("");
                            UIView.SetAnimationCurve(UIViewAnimationCurve.EaseInOut);
                            UIView.SetAnimationDuration(0.375);


                            UIView.CommitAnimations();
                            // Dismisses the parent controller without animation. This happens
                            // whenever the parent is a NavControllerBase, whether or not a
                            // category was switched.
                            owner.ParentViewController.DismissViewController(false, null);

                        }
                    }
                    // Recorded after every second tap, whichever branch ran.
                    owner.LastMoveCatId = label.ID;
                }
            }



            public override void Log(string msg)
            {
                AlvoViaDelegate.ToastMsg(msg, 3);
            }

            private CatSortingViewController owner;
        }
    }

}
