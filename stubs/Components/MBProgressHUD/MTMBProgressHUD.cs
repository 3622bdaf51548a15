// Stand-in for the MBProgressHUD component: a progress overlay view that prints when it is shown and hidden.
using System;
using CoreGraphics;
using Foundation;
using UIKit;

namespace MBProgressHUD
{
	public enum MTMBProgressHUDMode { Indeterminate, Determinate, DeterminateHorizontalBar, AnnularDeterminate, CustomView, Text }

	/// <summary>The same modes under the component's other name (constants, so either name sets Mode).</summary>
	public static class MBProgressHUDMode
	{
		public const MTMBProgressHUDMode Indeterminate = MTMBProgressHUDMode.Indeterminate;
		public const MTMBProgressHUDMode Determinate = MTMBProgressHUDMode.Determinate;
		public const MTMBProgressHUDMode CustomView = MTMBProgressHUDMode.CustomView;
		public const MTMBProgressHUDMode Text = MTMBProgressHUDMode.Text;
	}

	public class MTMBProgressHUD : UIView
	{
		object hideTimer;

		public MTMBProgressHUD(CGRect frame) : base(frame) { Hidden = true; }
		public MTMBProgressHUD(UIView view) : this(view.Bounds) { }

		public MTMBProgressHUDMode Mode { get; set; }
		public string LabelText { get; set; }
		public string DetailsLabelText { get; set; }
		public bool RemoveFromSuperViewOnHide { get; set; }
		public bool DimBackground { get; set; }
		public UIColor Color { get; set; }
		public float Progress { get; set; }

		/// <summary>Shows the overlay and prints "[hud] LabelText".</summary>
		public void Show(bool animated)
		{
			if (hideTimer != null) { MainLoop.Cancel(hideTimer); hideTimer = null; }
			Hidden = false;
			PhoneLog.Print(string.IsNullOrEmpty(LabelText) ? "[hud]" : "[hud] " + LabelText);
		}

		/// <summary>Hides the overlay (and leaves its superview when RemoveFromSuperViewOnHide), printing "[hud] hidden".</summary>
		public void Hide(bool animated)
		{
			MainLoop.Invoke(() =>
			{
				Hidden = true;
				PhoneLog.Print("[hud] hidden");
				if (RemoveFromSuperViewOnHide) RemoveFromSuperview();
			});
		}

		/// <summary>Hides after delay seconds on the main loop's clock.</summary>
		public void Hide(bool animated, double delay)
		{
			hideTimer = MainLoop.Schedule(TimeSpan.FromSeconds(delay), () => { hideTimer = null; Hide(animated); return null; });
		}
	}

	/// <summary>The HUD under its plain name.</summary>
	public class MBProgressHUD : MTMBProgressHUD
	{
		public MBProgressHUD(CGRect frame) : base(frame) { }
		public MBProgressHUD(UIView view) : base(view) { }
	}
}
