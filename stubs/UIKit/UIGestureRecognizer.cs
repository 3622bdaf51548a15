// Stand-in for UIKit's gesture recognizers: they keep their targets and state; the phone drives them.
using System;
using System.Collections.Generic;
using Foundation;
using CoreGraphics;

namespace UIKit
{
	public class UIGestureRecognizerDelegate : NSObject
	{
		[Export("gestureRecognizerShouldBegin:")] public virtual bool ShouldBegin(UIGestureRecognizer recognizer) { return true; }
		[Export("gestureRecognizer:shouldRecognizeSimultaneouslyWithGestureRecognizer:")] public virtual bool ShouldRecognizeSimultaneously(UIGestureRecognizer gestureRecognizer, UIGestureRecognizer otherGestureRecognizer) { return false; }
	}

	public class UIGestureRecognizer : NSObject
	{
		readonly List<Action> targets = new List<Action>();

		public UIGestureRecognizer() { }
		public UIGestureRecognizer(Action action) { if (action != null) targets.Add(action); }
		public UIGestureRecognizer(NSObject target, ObjCRuntime.Selector action) { AddTarget(target, action); }

		public virtual UIGestureRecognizerState State { get; set; }
		public virtual bool Enabled { get; set; } = true;
		public virtual UIView View { get; internal set; }
		public virtual UIGestureRecognizerDelegate Delegate { get; set; }
		public virtual bool CancelsTouchesInView { get; set; } = true;
		public virtual bool DelaysTouchesBegan { get; set; }
		public virtual bool DelaysTouchesEnded { get; set; } = true;
		/// <summary>
		/// This is always 1 here; UIKit reports how many touches the gesture currently holds.
		/// </summary>
		public virtual nint NumberOfTouches { get { return 1; } }

		/// <summary>Where the touch is: the middle of the recognizer's view, in the given view's coordinates.</summary>
		public virtual CGPoint LocationInView(UIView view)
		{
			if (View == null) return CGPoint.Empty;
			var c = new CGPoint(View.Frame.Width / 2, View.Frame.Height / 2);
			return view == null || view == View ? c : View.ConvertPointToView(c, view);
		}

		public void AddTarget(Action action) { targets.Add(action); }
		public void AddTarget(NSObject target, ObjCRuntime.Selector action) { targets.Add(() => ObjC.Send(target, action.Name, this)); }
		/// <summary>
		/// This does nothing here, so the target keeps being called; UIKit removes the matching
		/// target-action pair.
		/// </summary>
		public void RemoveTarget(NSObject target, ObjCRuntime.Selector action) { }
		/// <summary>
		/// This is ignored here, so the recognizer does not wait for the other one to fail as it
		/// would in UIKit.
		/// </summary>
		public void RequireGestureRecognizerToFail(UIGestureRecognizer otherGestureRecognizer) { }

		/// <summary>Ends the gesture at once: the state goes to Cancelled and the targets hear it.</summary>
		public void Cancel()
		{
			if (State != UIGestureRecognizerState.Began && State != UIGestureRecognizerState.Changed) return;
			Fire(UIGestureRecognizerState.Cancelled);
		}

		/// <summary>Sets the state and calls the targets, as a touch would; skipped when disabled or the delegate says no.</summary>
		internal bool Fire(UIGestureRecognizerState state)
		{
			if (!Enabled) return false;
			if ((state == UIGestureRecognizerState.Began || state == UIGestureRecognizerState.Recognized && this is UITapGestureRecognizer)
			    && Delegate != null && !Delegate.ShouldBegin(this)) return false;
			State = state;
			foreach (var t in targets.ToArray()) t();
			return true;
		}
	}

	public class UITapGestureRecognizer : UIGestureRecognizer
	{
		public UITapGestureRecognizer() { }
		public UITapGestureRecognizer(Action action) : base(action) { }
		public UITapGestureRecognizer(Action<UITapGestureRecognizer> action) { AddTarget(() => action(this)); }
		public UITapGestureRecognizer(NSObject target, ObjCRuntime.Selector action) : base(target, action) { }
		public virtual nint NumberOfTapsRequired { get; set; } = 1;
		public virtual nint NumberOfTouchesRequired { get; set; } = 1;
	}

	public class UILongPressGestureRecognizer : UIGestureRecognizer
	{
		public UILongPressGestureRecognizer() { }
		public UILongPressGestureRecognizer(Action action) : base(action) { }
		public UILongPressGestureRecognizer(Action<UILongPressGestureRecognizer> action) { AddTarget(() => action(this)); }
		public UILongPressGestureRecognizer(NSObject target, ObjCRuntime.Selector action) : base(target, action) { }
		public virtual double MinimumPressDuration { get; set; } = 0.5;
		public virtual nfloat AllowableMovement { get; set; } = 10;
		public virtual nint NumberOfTapsRequired { get; set; }
		public virtual nint NumberOfTouchesRequired { get; set; } = 1;
	}

	public class UIPanGestureRecognizer : UIGestureRecognizer
	{
		CGPoint translation;
		public UIPanGestureRecognizer() { }
		public UIPanGestureRecognizer(Action action) : base(action) { }
		public UIPanGestureRecognizer(Action<UIPanGestureRecognizer> action) { AddTarget(() => action(this)); }
		public UIPanGestureRecognizer(NSObject target, ObjCRuntime.Selector action) : base(target, action) { }
		public virtual nuint MinimumNumberOfTouches { get; set; } = 1;
		public virtual nuint MaximumNumberOfTouches { get; set; } = nuint.MaxValue;
		public virtual CGPoint TranslationInView(UIView view) { return translation; }
		public virtual void SetTranslation(CGPoint translation, UIView view) { this.translation = translation; }
		/// <summary>
		/// This is always zero here; UIKit gives the pan's speed in points per second.
		/// </summary>
		public virtual CGPoint VelocityInView(UIView view) { return CGPoint.Empty; }
	}

	public class UISwipeGestureRecognizer : UIGestureRecognizer
	{
		public UISwipeGestureRecognizer() { }
		public UISwipeGestureRecognizer(Action action) : base(action) { }
		public UISwipeGestureRecognizer(Action<UISwipeGestureRecognizer> action) { AddTarget(() => action(this)); }
		public UISwipeGestureRecognizer(NSObject target, ObjCRuntime.Selector action) : base(target, action) { }
		public virtual UISwipeGestureRecognizerDirection Direction { get; set; } = UISwipeGestureRecognizerDirection.Right;
		public virtual nuint NumberOfTouchesRequired { get; set; } = 1;
	}
}
