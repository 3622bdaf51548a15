// Stand-in for the ToastIOS component: a short message that prints "[toast] text" when shown.
using CoreGraphics;
using Foundation;

namespace ToastIOS
{
	/// <summary>
	/// Chained setters only store settings, and Show ignores them and its type, only printing the
	/// text, where ToastIOS draws a toast on screen.
	/// </summary>
	public enum ToastGravity { TOP, CENTER, BOTTOM }
	public enum ToastPosition { Top, Center, Bottom }
	public enum ToastAnchor { TopLeft, TopRight, BottomLeft, BottomRight, Center }
	public enum ToastType { Info, Notice, Warning, Error, None }

	public class Toast
	{
		/// <summary>Durations in milliseconds.</summary>
		public const int Short = 1000, Long = 3000;

		public Toast(string text) { Text = text; Duration = Short; Gravity = ToastGravity.BOTTOM; }

		public string Text { get; private set; }
		public int Duration { get; private set; }
		public ToastGravity Gravity { get; private set; }
		public CGPoint? AnchorPoint { get; private set; }
		public ToastAnchor Anchor { get; private set; }

		public static Toast MakeText(string text) { return new Toast(text); }
		public static Toast MakeText(string text, int duration) { return new Toast(text).SetDuration(duration); }
		public static Toast MakeToast(int duration, string text) { return MakeText(text, duration); }

		public Toast SetDuration(int duration) { Duration = duration; return this; }
		public Toast SetGravity(ToastGravity gravity) { Gravity = gravity; return this; }
		public Toast SetAnchor(CGPoint point, ToastAnchor anchor) { AnchorPoint = point; Anchor = anchor; return this; }

		public void Show() { Show(ToastType.None); }
		public void Show(ToastType type) { PhoneLog.Print("[toast] " + Text); }
	}
}
