// Stand-in for UIKit's UIResponder and UIView: a plain tree of views with frames, properties and gesture
// recognizers; animations apply their end state at once and call their completion through the main loop.
using System;
using System.Collections.Generic;
using System.Linq;
using Foundation;
using CoreGraphics;
using CoreAnimation;

namespace UIKit
{
	public class UIResponder : NSObject
	{
		internal static UIResponder FirstResponder;
		public UIResponder() { }
		public UIResponder(IntPtr handle) : base(handle) { }
		public virtual bool CanBecomeFirstResponder { get { return false; } }
		public virtual bool IsFirstResponder { get { return FirstResponder == this; } }
		/// <summary>
		/// Always succeeds and records this responder, without checking CanBecomeFirstResponder;
		/// UIKit returns false and leaves the first responder unchanged when
		/// CanBecomeFirstResponder is false.
		/// </summary>
		public virtual bool BecomeFirstResponder() { FirstResponder = this; return true; }
		public virtual bool ResignFirstResponder() { if (FirstResponder == this) FirstResponder = null; return true; }
	}

	public class UIView : UIResponder
	{
		CGRect frame;
		readonly List<UIView> subviews = new List<UIView>();
		readonly List<UIGestureRecognizer> recognizers = new List<UIGestureRecognizer>();
		CALayer layer;
		bool layoutPosted;

		public UIView() { }
		public UIView(CGRect frame) { this.frame = frame; }
		public UIView(IntPtr handle) : base(handle) { }

		public virtual CGRect Frame { get { return frame; } set { frame = value; } }
		public virtual CGRect Bounds
		{
			// The bounds origin is always zero here and setting Bounds only resizes around the
			// center, unlike UIKit, where the bounds origin can be moved (a scroll view's content
			// offset is its bounds origin).
			get { return new CGRect(0, 0, Frame.Width, Frame.Height); }
			set { var c = Center; var f = Frame; f.Size = value.Size; f.X = c.X - value.Width / 2; f.Y = c.Y - value.Height / 2; Frame = f; }
		}
		public virtual CGPoint Center
		{
			get { var f = Frame; return new CGPoint(f.X + f.Width / 2, f.Y + f.Height / 2); }
			set { var f = Frame; f.X = value.X - f.Width / 2; f.Y = value.Y - f.Height / 2; Frame = f; }
		}
		public virtual bool Hidden { get; set; }
		public virtual nfloat Alpha { get; set; } = 1;
		public virtual UIColor BackgroundColor { get; set; }
		public virtual UIColor TintColor { get; set; }
		public virtual nint Tag { get; set; }
		public virtual bool UserInteractionEnabled { get; set; } = true;
		public virtual bool MultipleTouchEnabled { get; set; }
		public virtual bool ClipsToBounds { get; set; }
		public virtual bool Opaque { get; set; } = true;
		public virtual UIViewContentMode ContentMode { get; set; }
		public virtual UIViewAutoresizing AutoresizingMask { get; set; }
		public virtual bool AutosizesSubviews { get; set; } = true;
		public virtual bool TranslatesAutoresizingMaskIntoConstraints { get; set; } = true;
		/// <summary>
		/// Setting Transform leaves Frame and Center untouched in this stub, unlike UIKit, where a
		/// non-identity transform changes the reported frame.
		/// </summary>
		public virtual CGAffineTransform Transform { get; set; } = CGAffineTransform.MakeIdentity();
		public virtual string AccessibilityLabel { get; set; }
		public virtual bool ExclusiveTouch { get; set; }
		public virtual CALayer Layer { get { return layer ?? (layer = new CALayer()); } }

		public virtual UIView Superview { get; private set; }
		public virtual UIView[] Subviews { get { return subviews.ToArray(); } }
		public virtual UIWindow Window { get { for (var v = this; v != null; v = v.Superview) if (v is UIWindow w) return w; return null; } }

		public virtual void AddSubview(UIView view)
		{
			if (view == null) throw new ArgumentNullException(nameof(view));
			view.RemoveFromSuperview();
			subviews.Add(view);
			view.Superview = this;
		}
		public void Add(UIView view) { AddSubview(view); }
		public void AddSubviews(params UIView[] views) { foreach (var v in views) AddSubview(v); }
		public virtual void InsertSubview(UIView view, nint atIndex)
		{
			if (view == null) throw new ArgumentNullException(nameof(view));
			view.RemoveFromSuperview();
			subviews.Insert((int)Math.Min(Math.Max(0, (long)atIndex), subviews.Count), view);
			view.Superview = this;
		}
		public virtual void InsertSubviewBelow(UIView view, UIView siblingSubview) { InsertSubview(view, Math.Max(0, subviews.IndexOf(siblingSubview))); }
		public virtual void InsertSubviewAbove(UIView view, UIView siblingSubview) { InsertSubview(view, subviews.IndexOf(siblingSubview) + 1); }
		public virtual void RemoveFromSuperview()
		{
			if (Superview == null) return;
			Superview.subviews.Remove(this);
			Superview = null;
		}
		public virtual void BringSubviewToFront(UIView view) { if (view != null && subviews.Remove(view)) subviews.Add(view); }
		public virtual void SendSubviewToBack(UIView view) { if (view != null && subviews.Remove(view)) subviews.Insert(0, view); }
		public virtual bool IsDescendantOfView(UIView view) { for (var v = this; v != null; v = v.Superview) if (v == view) return true; return false; }
		public virtual UIView ViewWithTag(nint tag)
		{
			if (Tag == tag) return this;
			foreach (var s in subviews) { var f = s.ViewWithTag(tag); if (f != null) return f; }
			return null;
		}

		public virtual UIGestureRecognizer[] GestureRecognizers
		{
			get { return recognizers.ToArray(); }
			set { recognizers.Clear(); if (value != null) foreach (var g in value) AddGestureRecognizer(g); }
		}
		public virtual void AddGestureRecognizer(UIGestureRecognizer gestureRecognizer)
		{
			if (gestureRecognizer == null) throw new ArgumentNullException(nameof(gestureRecognizer));
			gestureRecognizer.View?.RemoveGestureRecognizer(gestureRecognizer);
			recognizers.Add(gestureRecognizer);
			gestureRecognizer.View = this;
		}
		public virtual void RemoveGestureRecognizer(UIGestureRecognizer gestureRecognizer)
		{
			if (recognizers.Remove(gestureRecognizer)) gestureRecognizer.View = null;
		}

		public virtual void AwakeFromNib() { }
		public virtual void LayoutSubviews() { }
		public virtual void SetNeedsLayout()
		{
			if (layoutPosted) return;
			layoutPosted = true;
			MainLoop.Post(() => { layoutPosted = false; LayoutSubviews(); });
		}
		/// <summary>
		/// Calls LayoutSubviews every time, even when no layout is pending, and leaves any layout
		/// posted by SetNeedsLayout in place; UIKit lays out only when an update is pending.
		/// </summary>
		public virtual void LayoutIfNeeded() { LayoutSubviews(); }
		/// <summary>
		/// Does nothing in this stub, so Draw is never called, unlike UIKit, which redraws the view
		/// in a later drawing pass.
		/// </summary>
		public virtual void SetNeedsDisplay() { }
		public virtual void Draw(CGRect rect) { }
		public virtual CGSize SizeThatFits(CGSize size) { return Frame.Size; }
		public virtual void SizeToFit() { var f = Frame; f.Size = SizeThatFits(f.Size); Frame = f; }
		public virtual bool EndEditing(bool force)
		{
			var r = FirstResponder as UIView;
			if (r != null && r.IsDescendantOfView(this)) r.ResignFirstResponder();
			return true;
		}

		/// <summary>This view's origin in window coordinates (scroll offsets taken off).</summary>
		CGPoint Origin()
		{
			nfloat x = 0, y = 0;
			for (var v = this; v != null && !(v is UIWindow); v = v.Superview)
			{
				x += v.Frame.X; y += v.Frame.Y;
				if (v.Superview is UIScrollView s) { x -= s.ContentOffset.X; y -= s.ContentOffset.Y; }
			}
			return new CGPoint(x, y);
		}
		public virtual CGPoint ConvertPointToView(CGPoint point, UIView toView)
		{
			var a = Origin(); var b = toView == null ? CGPoint.Empty : toView.Origin();
			return new CGPoint(point.X + a.X - b.X, point.Y + a.Y - b.Y);
		}
		public virtual CGPoint ConvertPointFromView(CGPoint point, UIView fromView)
		{
			var a = fromView == null ? CGPoint.Empty : fromView.Origin(); var b = Origin();
			return new CGPoint(point.X + a.X - b.X, point.Y + a.Y - b.Y);
		}
		public virtual CGRect ConvertRectToView(CGRect rect, UIView toView) { return new CGRect(ConvertPointToView(rect.Location, toView), rect.Size); }
		public virtual CGRect ConvertRectFromView(CGRect rect, UIView fromView) { return new CGRect(ConvertPointFromView(rect.Location, fromView), rect.Size); }

		// Animations: the end state is applied at once; completions run on the main loop.
		public static void Animate(double duration, Action animation) { animation(); }
		public static void Animate(double duration, Action animation, Action completion) { animation(); if (completion != null) MainLoop.Post(completion); }
		/// <summary>
		/// The delay and options are ignored: the end state is set before this returns, whereas
		/// UIKit waits for the delay before starting the animation.
		/// </summary>
		public static void Animate(double duration, double delay, UIViewAnimationOptions options, Action animation, Action completion)
		{
			animation();
			if (completion != null) MainLoop.Post(completion);
		}
		public static void AnimateNotify(double duration, Action animation, Action<bool> completion)
		{
			animation();
			if (completion != null) MainLoop.Post(() => completion(true));
		}
		public static void AnimateNotify(double duration, double delay, UIViewAnimationOptions options, Action animation, Action<bool> completion)
		{
			AnimateNotify(duration, animation, completion);
		}
		public static void Transition(UIView withView, double duration, UIViewAnimationOptions options, Action animation, Action completion)
		{
			animation?.Invoke();
			if (completion != null) MainLoop.Post(completion);
		}
		/// <summary>
		/// This and the old block-animation setters below have empty bodies, so changes made
		/// between BeginAnimations and CommitAnimations take effect at once, unlike UIKit, which
		/// animates them when committed.
		/// </summary>
		public static void BeginAnimations(string animationID) { }
		public static void BeginAnimations(string animationID, IntPtr context) { }
		public static void CommitAnimations() { }
		public static void SetAnimationDuration(double duration) { }
		public static void SetAnimationDelay(double delay) { }
		public static void SetAnimationCurve(UIViewAnimationCurve curve) { }
		public static void SetAnimationTransition(UIViewAnimationTransition transition, UIView forView, bool cache) { }
		public static void SetAnimationDelegate(NSObject del) { }
		public static void SetAnimationDidStopSelector(ObjCRuntime.Selector selector) { }
		/// <summary>
		/// A plain flag here: the Animate methods do not read it, while in UIKit setting it to
		/// false makes changes apply without animation.
		/// </summary>
		public static bool AnimationsEnabled { get; set; } = true;

		public override string ToString() { return GetType().Name + " " + Frame; }
	}

	public class UIControl : UIView
	{
		readonly Dictionary<UIControlEvent, EventHandler> handlers = new Dictionary<UIControlEvent, EventHandler>();

		public UIControl() { }
		public UIControl(CGRect frame) : base(frame) { }
		public UIControl(IntPtr handle) : base(handle) { }

		public virtual bool Enabled { get; set; } = true;
		public virtual bool Selected { get; set; }
		public virtual bool Highlighted { get; set; }

		static IEnumerable<UIControlEvent> Single(UIControlEvent events)
		{
			for (int i = 0; i < 32; i++) { var e = (UIControlEvent)(1UL << i); if ((events & e) != 0) yield return e; }
		}
		public void AddTarget(EventHandler notification, UIControlEvent events)
		{
			foreach (var e in Single(events)) { EventHandler h; handlers.TryGetValue(e, out h); handlers[e] = h + notification; }
		}
		public void RemoveTarget(EventHandler notification, UIControlEvent events)
		{
			foreach (var e in Single(events)) { EventHandler h; if (handlers.TryGetValue(e, out h)) handlers[e] = h - notification; }
		}
		public void AddTarget(NSObject target, ObjCRuntime.Selector sel, UIControlEvent events)
		{
			AddTarget((s, a) => ObjC.Send(target, sel.Name, this), events);
		}
		/// <summary>Raises the handlers added for these events (as a touch would).</summary>
		public virtual void SendActionForControlEvents(UIControlEvent events)
		{
			foreach (var e in Single(events)) { EventHandler h; if (handlers.TryGetValue(e, out h)) h?.Invoke(this, EventArgs.Empty); }
		}
		internal bool Handles(UIControlEvent e) { EventHandler h; return handlers.TryGetValue(e, out h) && h != null; }

		public event EventHandler TouchUpInside { add { AddTarget(value, UIControlEvent.TouchUpInside); } remove { RemoveTarget(value, UIControlEvent.TouchUpInside); } }
		public event EventHandler TouchDown { add { AddTarget(value, UIControlEvent.TouchDown); } remove { RemoveTarget(value, UIControlEvent.TouchDown); } }
		public event EventHandler ValueChanged { add { AddTarget(value, UIControlEvent.ValueChanged); } remove { RemoveTarget(value, UIControlEvent.ValueChanged); } }
		public event EventHandler EditingChanged { add { AddTarget(value, UIControlEvent.EditingChanged); } remove { RemoveTarget(value, UIControlEvent.EditingChanged); } }
		public event EventHandler EditingDidBegin { add { AddTarget(value, UIControlEvent.EditingDidBegin); } remove { RemoveTarget(value, UIControlEvent.EditingDidBegin); } }
		public event EventHandler EditingDidEnd { add { AddTarget(value, UIControlEvent.EditingDidEnd); } remove { RemoveTarget(value, UIControlEvent.EditingDidEnd); } }
	}

	public class UIButton : UIControl
	{
		readonly Dictionary<UIControlState, string> titles = new Dictionary<UIControlState, string>();
		readonly Dictionary<UIControlState, UIColor> colors = new Dictionary<UIControlState, UIColor>();
		readonly Dictionary<UIControlState, UIImage> images = new Dictionary<UIControlState, UIImage>();
		readonly Dictionary<UIControlState, UIImage> backgrounds = new Dictionary<UIControlState, UIImage>();
		UILabel titleLabel;
		UIImageView imageView;

		public UIButton() { }
		public UIButton(CGRect frame) : base(frame) { }
		public UIButton(IntPtr handle) : base(handle) { }
		public UIButton(UIButtonType type) { ButtonType = type; }
		public static UIButton FromType(UIButtonType type) { return new UIButton(type); }

		public UIButtonType ButtonType { get; private set; }
		public UILabel TitleLabel { get { return titleLabel ?? (titleLabel = new UILabel { Text = CurrentTitle }); } }
		public UIImageView ImageView { get { return imageView ?? (imageView = new UIImageView(CurrentImage)); } }
		public virtual UIEdgeInsets ContentEdgeInsets { get; set; }
		public virtual UIEdgeInsets TitleEdgeInsets { get; set; }
		public virtual UIEdgeInsets ImageEdgeInsets { get; set; }

		UIControlState State { get { return !Enabled ? UIControlState.Disabled : Selected ? UIControlState.Selected : Highlighted ? UIControlState.Highlighted : UIControlState.Normal; } }
		static T For<T>(Dictionary<UIControlState, T> d, UIControlState s) where T : class { T v; return d.TryGetValue(s, out v) ? v : d.TryGetValue(UIControlState.Normal, out v) ? v : null; }

		public void SetTitle(string title, UIControlState forState) { titles[forState] = title; if (titleLabel != null) titleLabel.Text = CurrentTitle; }
		public string Title(UIControlState state) { return For(titles, state); }
		public string CurrentTitle { get { return For(titles, State); } }
		public void SetTitleColor(UIColor color, UIControlState forState) { colors[forState] = color; }
		public UIColor TitleColor(UIControlState state) { return For(colors, state); }
		public UIColor CurrentTitleColor { get { return For(colors, State); } }
		public void SetImage(UIImage image, UIControlState forState) { images[forState] = image; if (imageView != null) imageView.Image = CurrentImage; }
		public UIImage ImageForState(UIControlState state) { return For(images, state); }
		public UIImage CurrentImage { get { return For(images, State); } }
		public void SetBackgroundImage(UIImage image, UIControlState forState) { backgrounds[forState] = image; }
		public UIImage BackgroundImageForState(UIControlState state) { return For(backgrounds, state); }
		public UIImage CurrentBackgroundImage { get { return For(backgrounds, State); } }
	}

	public class UILabel : UIView
	{
		public UILabel() { UserInteractionEnabled = false; }
		public UILabel(CGRect frame) : base(frame) { UserInteractionEnabled = false; }
		public UILabel(IntPtr handle) : base(handle) { UserInteractionEnabled = false; }

		public virtual string Text { get; set; }
		public virtual NSAttributedString AttributedText { get { return Text == null ? null : new NSAttributedString(Text); } set { Text = value?.Value; } }
		public virtual UIFont Font { get; set; } = UIFont.SystemFontOfSize(17);
		public virtual UIColor TextColor { get; set; } = UIColor.Black;
		public virtual UIColor HighlightedTextColor { get; set; }
		public virtual UIColor ShadowColor { get; set; }
		public virtual CGSize ShadowOffset { get; set; }
		public virtual UITextAlignment TextAlignment { get; set; }
		public virtual nint Lines { get; set; } = 1;
		public virtual UILineBreakMode LineBreakMode { get; set; } = UILineBreakMode.TailTruncation;
		public virtual UIBaselineAdjustment BaselineAdjustment { get; set; }
		public virtual bool AdjustsFontSizeToFitWidth { get; set; }
		public virtual nfloat MinimumScaleFactor { get; set; }
		public virtual bool Highlighted { get; set; }
		public virtual bool Enabled { get; set; } = true;
		public override CGSize SizeThatFits(CGSize size)
		{
			var t = Text ?? "";
			// Estimates the size instead of measuring the text: width is 0.6 points per character
			// per point of font size, and height is a single line whatever Lines says. For
			// example, 10 characters at 17 points give ceil(10 × 17 × 0.6) = 102 wide. UIKit
			// measures the glyphs and wraps the text to the given width.
			return new CGSize(Math.Ceiling(t.Length * (double)Font.PointSize * 0.6), Math.Ceiling((double)Font.LineHeight));
		}
	}

	public class UIImageView : UIView
	{
		public UIImageView() { UserInteractionEnabled = false; }
		public UIImageView(CGRect frame) : base(frame) { UserInteractionEnabled = false; }
		public UIImageView(IntPtr handle) : base(handle) { UserInteractionEnabled = false; }
		public UIImageView(UIImage image) : this() { Image = image; if (image != null) Frame = new CGRect(CGPoint.Empty, image.Size); }

		public virtual UIImage Image { get; set; }
		public virtual UIImage HighlightedImage { get; set; }
		public virtual UIImage[] AnimationImages { get; set; }
		public virtual double AnimationDuration { get; set; }
		public virtual nint AnimationRepeatCount { get; set; }
		public virtual bool IsAnimating { get; private set; }
		/// <summary>
		/// Only sets the flag; AnimationImages are never cycled and Image does not change, unlike
		/// UIKit, which shows the frames in turn.
		/// </summary>
		public virtual void StartAnimating() { IsAnimating = true; }
		public virtual void StopAnimating() { IsAnimating = false; }
		public override CGSize SizeThatFits(CGSize size) { return Image?.Size ?? size; }
	}

	public class UITextField : UIControl
	{
		string text = "";
		public UITextField() { }
		public UITextField(CGRect frame) : base(frame) { }
		public UITextField(IntPtr handle) : base(handle) { }

		public virtual string Text { get { return text; } set { text = value ?? ""; } }
		public virtual string Placeholder { get; set; }
		public virtual NSAttributedString AttributedPlaceholder { get { return Placeholder == null ? null : new NSAttributedString(Placeholder); } set { Placeholder = value?.Value; } }
		public virtual NSAttributedString AttributedText { get { return new NSAttributedString(Text); } set { Text = value?.Value; } }
		public virtual bool SecureTextEntry { get; set; }
		public virtual UIFont Font { get; set; } = UIFont.SystemFontOfSize(17);
		public virtual UIColor TextColor { get; set; } = UIColor.Black;
		public virtual UITextAlignment TextAlignment { get; set; }
		public virtual UITextBorderStyle BorderStyle { get; set; }
		public virtual UIKeyboardType KeyboardType { get; set; }
		public virtual UIReturnKeyType ReturnKeyType { get; set; }
		public virtual UITextFieldViewMode ClearButtonMode { get; set; }
		public virtual UIView LeftView { get; set; }
		public virtual UITextFieldViewMode LeftViewMode { get; set; }
		public virtual UIView RightView { get; set; }
		public virtual UITextFieldViewMode RightViewMode { get; set; }
		public virtual UIView InputView { get; set; }
		public virtual UIView InputAccessoryView { get; set; }
		public virtual bool Editing { get { return IsFirstResponder; } }
		public override bool CanBecomeFirstResponder { get { return true; } }
		public virtual UITextFieldDelegate Delegate { get; set; }
		public UITextFieldCondition ShouldReturn { get; set; }
		public UITextFieldCondition ShouldBeginEditing { get; set; }
		public UITextFieldCondition ShouldClear { get; set; }
		public event EventHandler Started;
		public event EventHandler Ended;

		/// <summary>
		/// Starts editing without asking ShouldBeginEditing or the delegate's
		/// textFieldShouldBeginEditing:, so editing can never be refused here, unlike UIKit.
		/// </summary>
		public override bool BecomeFirstResponder()
		{
			if (IsFirstResponder) return true;
			base.BecomeFirstResponder();
			Started?.Invoke(this, EventArgs.Empty);
			if (Delegate != null) ObjC.Send(Delegate, "textFieldDidBeginEditing:", this);
			SendActionForControlEvents(UIControlEvent.EditingDidBegin);
			return true;
		}
		public override bool ResignFirstResponder()
		{
			if (!IsFirstResponder) return true;
			base.ResignFirstResponder();
			Ended?.Invoke(this, EventArgs.Empty);
			if (Delegate != null) ObjC.Send(Delegate, "textFieldDidEndEditing:", this);
			SendActionForControlEvents(UIControlEvent.EditingDidEnd);
			return true;
		}
		/// <summary>What typing does: focus, the new text, then the change event.</summary>
		internal void Type(string value)
		{
			BecomeFirstResponder();
			Text = value;
			SendActionForControlEvents(UIControlEvent.EditingChanged);
		}
	}

	public class UITextFieldDelegate : NSObject
	{
		[Export("textFieldShouldBeginEditing:")] public virtual bool ShouldBeginEditing(UITextField textField) { return true; }
		[Export("textFieldDidBeginEditing:")] public virtual void EditingStarted(UITextField textField) { }
		[Export("textFieldDidEndEditing:")] public virtual void EditingEnded(UITextField textField) { }
		[Export("textFieldShouldReturn:")] public virtual bool ShouldReturn(UITextField textField) { return true; }
		[Export("textFieldShouldClear:")] public virtual bool ShouldClear(UITextField textField) { return true; }
	}

	public class UIScrollViewDelegate : NSObject
	{
		[Export("scrollViewDidScroll:")] public virtual void Scrolled(UIScrollView scrollView) { }
		[Export("scrollViewWillBeginDragging:")] public virtual void DraggingStarted(UIScrollView scrollView) { }
		[Export("scrollViewDidEndDragging:willDecelerate:")] public virtual void DraggingEnded(UIScrollView scrollView, bool willDecelerate) { }
		[Export("scrollViewWillBeginDecelerating:")] public virtual void DecelerationStarted(UIScrollView scrollView) { }
		[Export("scrollViewDidEndDecelerating:")] public virtual void DecelerationEnded(UIScrollView scrollView) { }
		[Export("scrollViewDidEndScrollingAnimation:")] public virtual void ScrollAnimationEnded(UIScrollView scrollView) { }
	}

	public class UIScrollView : UIView
	{
		CGPoint offset;
		public UIScrollView() { }
		public UIScrollView(CGRect frame) : base(frame) { }
		public UIScrollView(IntPtr handle) : base(handle) { }

		public virtual CGSize ContentSize { get; set; }
		public virtual UIEdgeInsets ContentInset { get; set; }
		public virtual UIEdgeInsets ScrollIndicatorInsets { get; set; }
		public virtual bool ScrollEnabled { get; set; } = true;
		public virtual bool PagingEnabled { get; set; }
		public virtual bool Bounces { get; set; } = true;
		public virtual bool AlwaysBounceVertical { get; set; }
		public virtual bool AlwaysBounceHorizontal { get; set; }
		public virtual bool ShowsHorizontalScrollIndicator { get; set; } = true;
		public virtual bool ShowsVerticalScrollIndicator { get; set; } = true;
		public virtual bool ScrollsToTop { get; set; } = true;
		public virtual bool DelaysContentTouches { get; set; } = true;
		public virtual nfloat ZoomScale { get; set; } = 1;
		public virtual nfloat MinimumZoomScale { get; set; } = 1;
		public virtual nfloat MaximumZoomScale { get; set; } = 1;
		public virtual bool Dragging { get; internal set; }
		public virtual bool Decelerating { get; internal set; }
		public virtual UIScrollViewDelegate Delegate { get; set; }
		/// <summary>
		/// A delegate object that is not a UIScrollViewDelegate becomes null here, while UIKit
		/// accepts any object that answers the scroll view callbacks.
		/// </summary>
		public virtual NSObject WeakDelegate { get { return Delegate; } set { Delegate = value as UIScrollViewDelegate; } }

		public event EventHandler Scrolled;
		public event EventHandler DraggingStarted;
		public event EventHandler<DraggingEventArgs> DraggingEnded;
		public event EventHandler DecelerationStarted;
		public event EventHandler DecelerationEnded;
		public event EventHandler ScrollAnimationEnded;

		/// <summary>Who hears the scroll callbacks: the delegate (a table view's source).</summary>
		internal virtual UIScrollViewDelegate Listener { get { return Delegate; } }

		public virtual CGPoint ContentOffset
		{
			get { return offset; }
			set { offset = value; Listener?.Scrolled(this); Scrolled?.Invoke(this, EventArgs.Empty); }
		}
		public virtual void SetContentOffset(CGPoint contentOffset, bool animated)
		{
			ContentOffset = contentOffset;
			if (animated) MainLoop.Post(() => { Listener?.ScrollAnimationEnded(this); ScrollAnimationEnded?.Invoke(this, EventArgs.Empty); });
		}
		public virtual void ScrollRectToVisible(CGRect rect, bool animated)
		{
			var o = ContentOffset;
			if (rect.Y < o.Y) o.Y = rect.Y; else if (rect.Bottom > o.Y + Frame.Height) o.Y = rect.Bottom - Frame.Height;
			if (rect.X < o.X) o.X = rect.X; else if (rect.Right > o.X + Frame.Width) o.X = rect.Right - Frame.Width;
			SetContentOffset(o, animated);
		}

		/// <summary>What a finger does: drag the content to that offset and let go.</summary>
		internal void Drag(CGPoint to)
		{
			Dragging = true;
			Listener?.DraggingStarted(this); DraggingStarted?.Invoke(this, EventArgs.Empty);
			ContentOffset = to;
			Listener?.DraggingEnded(this, true); DraggingEnded?.Invoke(this, new DraggingEventArgs(true));
			Dragging = false;
			Decelerating = true;
			Listener?.DecelerationStarted(this); DecelerationStarted?.Invoke(this, EventArgs.Empty);
			Decelerating = false;
			Listener?.DecelerationEnded(this); DecelerationEnded?.Invoke(this, EventArgs.Empty);
		}
	}

	public class UITextView : UIScrollView
	{
		string text = "";
		public UITextView() { }
		public UITextView(CGRect frame) : base(frame) { }
		public UITextView(IntPtr handle) : base(handle) { }

		public virtual string Text { get { return text; } set { text = value ?? ""; } }
		public virtual NSAttributedString AttributedText { get { return new NSAttributedString(Text); } set { Text = value?.Value; } }
		public virtual UIFont Font { get; set; } = UIFont.SystemFontOfSize(12);
		public virtual UIColor TextColor { get; set; } = UIColor.Black;
		public virtual UITextAlignment TextAlignment { get; set; }
		public virtual bool Editable { get; set; } = true;
		public virtual bool Selectable { get; set; } = true;
		public virtual UIKeyboardType KeyboardType { get; set; }
		public virtual UIReturnKeyType ReturnKeyType { get; set; }
		public virtual UIDataDetectorType DataDetectorTypes { get; set; }
		public override bool CanBecomeFirstResponder { get { return true; } }
		public event EventHandler Changed;
		public event EventHandler Started;
		public event EventHandler Ended;

		public override bool BecomeFirstResponder() { if (!IsFirstResponder) { base.BecomeFirstResponder(); Started?.Invoke(this, EventArgs.Empty); } return true; }
		public override bool ResignFirstResponder() { if (IsFirstResponder) { base.ResignFirstResponder(); Ended?.Invoke(this, EventArgs.Empty); } return true; }
		internal void Type(string value)
		{
			BecomeFirstResponder();
			Text = value;
			Changed?.Invoke(this, EventArgs.Empty);
			if (Delegate != null) ObjC.Send(Delegate, "textViewDidChange:", this);
		}
	}

	public class UIProgressView : UIView
	{
		public UIProgressView() { }
		public UIProgressView(CGRect frame) : base(frame) { }
		public UIProgressView(IntPtr handle) : base(handle) { }
		/// <summary>
		/// The setter stores any value, so values outside 0 to 1 are kept; only SetProgress clamps
		/// them. UIKit pins the progress property to 0 through 1 in both cases.
		/// </summary>
		public virtual float Progress { get; set; }
		public virtual void SetProgress(nfloat progress, bool animated) { Progress = (float)Math.Min(1, Math.Max(0, (double)progress)); }
		public virtual UIColor ProgressTintColor { get; set; }
		public virtual UIColor TrackTintColor { get; set; }
	}

	public class UIActivityIndicatorView : UIView
	{
		public UIActivityIndicatorView() { Hidden = true; }
		public UIActivityIndicatorView(CGRect frame) : base(frame) { Hidden = true; }
		public UIActivityIndicatorView(IntPtr handle) : base(handle) { Hidden = true; }
		public UIActivityIndicatorView(UIActivityIndicatorViewStyle style) : this() { ActivityIndicatorViewStyle = style; }
		public virtual UIActivityIndicatorViewStyle ActivityIndicatorViewStyle { get; set; }
		public virtual UIColor Color { get; set; }
		public virtual bool HidesWhenStopped { get; set; } = true;
		public virtual bool IsAnimating { get; private set; }
		public virtual void StartAnimating() { IsAnimating = true; Hidden = false; }
		public virtual void StopAnimating() { IsAnimating = false; if (HidesWhenStopped) Hidden = true; }
	}

	public class UIPageControl : UIControl
	{
		public UIPageControl() { }
		public UIPageControl(CGRect frame) : base(frame) { }
		public UIPageControl(IntPtr handle) : base(handle) { }
		public virtual nint Pages { get; set; }
		/// <summary>
		/// CurrentPage is stored as given, without being clamped to the range 0 to Pages − 1 as
		/// UIKit does.
		/// </summary>
		public virtual nint CurrentPage { get; set; }
		public virtual bool HidesForSinglePage { get; set; }
		public virtual UIColor PageIndicatorTintColor { get; set; }
		public virtual UIColor CurrentPageIndicatorTintColor { get; set; }
	}

	public class UINavigationBar : UIView
	{
		static UINavigationBar appearance;
		readonly Dictionary<UIBarMetrics, UIImage> backgrounds = new Dictionary<UIBarMetrics, UIImage>();
		UITextAttributes titleAttributes;

		public UINavigationBar() { }
		public UINavigationBar(CGRect frame) : base(frame) { }
		public UINavigationBar(IntPtr handle) : base(handle) { }

		/// <summary>The defaults every navigation bar starts from.</summary>
		public static UINavigationBar Appearance { get { return appearance ?? (appearance = new UINavigationBar()); } }

		bool IsProxy { get { return this == appearance; } }
		internal static void ResetAppearance() { appearance = null; }
		public virtual void SetBackgroundImage(UIImage backgroundImage, UIBarMetrics barMetrics) { backgrounds[barMetrics] = backgroundImage; }
		public virtual UIImage GetBackgroundImage(UIBarMetrics forBarMetrics)
		{
			UIImage i;
			return backgrounds.TryGetValue(forBarMetrics, out i) ? i : IsProxy ? null : Appearance.GetBackgroundImage(forBarMetrics);
		}
		public virtual void SetTitleTextAttributes(UITextAttributes attributes) { titleAttributes = attributes; }
		public virtual UITextAttributes GetTitleTextAttributes() { return titleAttributes ?? (IsProxy ? null : Appearance.titleAttributes); }
		public virtual UIColor BarTintColor { get; set; }
		public virtual bool Translucent { get; set; } = true;
		public virtual UIImage ShadowImage { get; set; }
	}

	public class UIWindow : UIView
	{
		UIViewController root;
		public UIWindow() : this(UIScreen.MainScreen.Bounds) { }
		public UIWindow(CGRect frame) : base(frame) { }
		public UIWindow(IntPtr handle) : base(handle) { }

		public virtual nfloat WindowLevel { get; set; }
		public virtual bool IsKeyWindow { get { return UIApplication.SharedApplication?.KeyWindow == this; } }
		public virtual UIViewController RootViewController
		{
			get { return root; }
			set
			{
				if (root == value) return;
				var old = root;
				old?.Disappear(false);
				if (old != null && old.IsViewLoaded) old.View.RemoveFromSuperview();
				root = value;
				if (root == null || !Visible) return;
				Install();
			}
		}
		internal bool Visible { get; private set; }

		void Install()
		{
			var v = root.View;
			v.Frame = Bounds;
			AddSubview(v);
			root.Appear(false);
		}
		public virtual void MakeKeyWindow() { UIApplication.Register(this, true); }
		public virtual void MakeKeyAndVisible()
		{
			Hidden = false;
			UIApplication.Register(this, true);
			if (Visible) return;
			Visible = true;
			if (root != null) Install();
		}
	}
}
