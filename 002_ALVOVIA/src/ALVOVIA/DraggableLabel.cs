/*
 * A UILabel that can be picked up with a long press, moved with a pan and tapped, passing each
 * drop and tap to a DraggableLabelDelegate that decides where the label goes. InitLabel must run
 * before use: it sets the look and attaches the three gesture recognizers. A long press records
 * the start center, raises the label and enlarges it, and a pan moves it by each step's
 * translation. When the press ends, the label shrinks back and the delegate's
 * DraggableLabelDragEnd reads where it was dropped.
 */
using CoreGraphics;
using System;
using UIKit;
namespace ALVOVIA
{
    public class DraggableLabel : UILabel
    {
        /// <summary>
        /// Shared by all labels: the zoom methods read the duration and scale on every call, and
        /// InitLabel reads the press duration when it builds the recognizer.
        /// </summary>
        public static nfloat kAnimationDuration = .18f;
        public static nfloat kScaleFactory = 1.1f;
        public static nfloat minimumPressDuration = .1f;

        public bool IsFixed = false;
        /** Label的ID */
        public string ID;//"label标志"
        int cnt = 0;
        string msg;
        UILongPressGestureRecognizer lpGesture;
        UIPanGestureRecognizer panGesture;
        UITapGestureRecognizer tapGesture;

        /// <summary>
        /// The label starts with the given frame.
        /// </summary>
        public DraggableLabel(CGRect cGRect)
            : base(cGRect)
        {

        }

        #region 属性方法
        public bool DragEnable { get; set; }

        public DraggableLabelState DragState { get; set; }

        DraggableLabelGestureRecognizerDelegate GestureDelegate { get; set; }

        public DraggableLabelDelegate DragDelegate { get; set; }

        public CGPoint DragOriginCenter { get; set; }
        #endregion

        #region 初始化
        /// <summary>
        /// Every call adds three more recognizers, so calling it twice on one label leaves two sets
        /// acting. dragEnable turns all three on or off together.
        /// </summary>
        public void InitLabel(string title, string id, bool dragEnable, DraggableLabelDelegate dragDelegate, bool isFixed = false)
        {
            this.IsFixed = isFixed;
            ID = id;
            Text = title;
            DragDelegate = dragDelegate;

            LineBreakMode = UILineBreakMode.TailTruncation;
            TintColor = UIColor.White;
            UserInteractionEnabled = true;
            Layer.BorderWidth = 1;
            TextColor = AppCM.HexStringToColor("#404040");
            BackgroundColor = AppCM.HexStringToColor("#efeff4");


            lpGesture = new UILongPressGestureRecognizer(HandleLongPress);

            // A zero or negative setting keeps the recognizer's own default press duration.
            if (minimumPressDuration > 0)
                lpGesture.MinimumPressDuration = minimumPressDuration;
            lpGesture.Enabled = dragEnable;
            lpGesture.Delegate = GestureDelegate;
            AddGestureRecognizer(lpGesture);


            panGesture = new UIPanGestureRecognizer(HandlePan);
            panGesture.Enabled = dragEnable;
            panGesture.Delegate = GestureDelegate;
            AddGestureRecognizer(panGesture);


            tapGesture = new UITapGestureRecognizer(HandleTap);
            tapGesture.Enabled = dragEnable;
            tapGesture.Delegate = GestureDelegate;
            AddGestureRecognizer(tapGesture);
        }


        #endregion

        #region Draggble Label手势相关

        public void HandleTap(UITapGestureRecognizer tap)
        {
            // Called on every tap; detecting a double tap is left to the delegate.
            DragDelegate.DraggableLabelDidTouchedInSide(this);
        }

        public void HandleLongPress(UILongPressGestureRecognizer tap)
        {
            if (tap.State == UIGestureRecognizerState.Began)
            {
                // Saved so the delegate can send the label back to DragOriginCenter when a drop is
                // refused.
                DragOriginCenter = this.Center;
                Superview.BringSubviewToFront(this);
                ZoomInLabel();
            }
            else if (tap.State == UIGestureRecognizerState.Ended)
            {
                ZoomOutLabel();

                // Return animation speed is fixed at 300 points per second: a 150-point drag takes
                // 0.5 s; the label stays where it was dropped and the delegate sends it on or back.
                nfloat distance = AppCM.DistanceBetweenPoints(DragOriginCenter, this.Center);
                double time = (distance / 300);
                UIView.BeginAnimations(null, IntPtr.Zero);
                UIView.SetAnimationDuration(time);
                UIView.CommitAnimations();


                // The delegate reads the drop position and moves the label on or back home.
                if (DragDelegate != null)
                {
                    DragDelegate.DraggableLabelDragEnd(this);
                }
            }
        }

        public void HandlePan(UIPanGestureRecognizer tap)
        {
            // Only the Changed state moves the label: a step reported as 8 points right and 3 down
            // adds 8 and 3 to the center. Drops are handled in HandleLongPress, not here.
            if (tap.State == UIGestureRecognizerState.Changed)
            {
                CGPoint t = tap.TranslationInView(this.Superview);
                Center = new CGPoint(Center.X + t.X, Center.Y + t.Y);
                tap.SetTranslation(CGPoint.Empty, this.Superview);//zero起来是清零的意思  这个方法的作用是：小红点坐标对父视图的坐标点 偏移量是加到当前位置之上  需要清零;一定要清空，不然会成为加速度运动，而不是匀速运动
            }

        }

        private void ZoomInLabel()
        {
            UIView.BeginAnimations(null, IntPtr.Zero);
            UIView.SetAnimationDuration(kAnimationDuration);
            // Scales about the label's center, so the label grows in place by kScaleFactory.
            Transform = CGAffineTransform.MakeScale(kScaleFactory, kScaleFactory);
            UIView.CommitAnimations();
        }

        private void ZoomOutLabel()
        {
            UIView.BeginAnimations(null, IntPtr.Zero);
            UIView.SetAnimationDuration(kAnimationDuration);
            Transform = CGAffineTransform.MakeIdentity();
            UIView.CommitAnimations();

        }
        #endregion

        class DraggableLabelGestureRecognizerDelegate : UIGestureRecognizerDelegate
        {
        }
    }
}
