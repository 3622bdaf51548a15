// Stand-in for the UIKit enumerations, small structs and event-argument types of Xamarin.iOS.
using System;
using Foundation;
using CoreGraphics;

namespace UIKit
{
	public enum UIUserInterfaceIdiom : long { Unspecified = -1, Phone = 0, Pad = 1 }
	public enum UITextAlignment : long { Left = 0, Center = 1, Right = 2, Justified = 3, Natural = 4 }
	public enum UILineBreakMode : long { WordWrap = 0, CharacterWrap, Clip, HeadTruncation, TailTruncation, MiddleTruncation }
	public enum UIBaselineAdjustment : long { AlignBaselines = 0, AlignCenters, None }
	public enum UIBarMetrics : long { Default = 0, Compact = 1, DefaultPrompt = 101, CompactPrompt = 102 }
	public enum UIBarButtonItemStyle : long { Plain = 0, Bordered = 1, Done = 2 }
	public enum UIBarButtonSystemItem : long { Done = 0, Cancel, Edit, Save, Add, FlexibleSpace, FixedSpace, Compose, Reply, Action, Organize, Bookmarks, Search, Refresh, Stop, Camera, Trash, Play, Pause, Rewind, FastForward, Undo, Redo }
	public enum UIModalPresentationStyle : long { FullScreen = 0, PageSheet, FormSheet, CurrentContext, Custom, OverFullScreen, OverCurrentContext, Popover, None = -1 }
	public enum UIModalTransitionStyle : long { CoverVertical = 0, FlipHorizontal, CrossDissolve, PartialCurl }
	public enum UIActivityIndicatorViewStyle : long { WhiteLarge = 0, White = 1, Gray = 2 }
	public enum UITableViewCellSelectionStyle : long { None = 0, Blue, Gray, Default }
	public enum UITableViewCellStyle : long { Default = 0, Value1, Value2, Subtitle }
	public enum UITableViewCellAccessory : long { None = 0, DisclosureIndicator, DetailDisclosureButton, Checkmark, DetailButton }
	public enum UITableViewCellSeparatorStyle : long { None = 0, SingleLine, SingleLineEtched }
	public enum UITableViewStyle : long { Plain = 0, Grouped = 1 }
	public enum UITableViewRowAnimation : long { Fade = 0, Right, Left, Top, Bottom, None, Middle, Automatic = 100 }
	public enum UITableViewScrollPosition : long { None = 0, Top, Middle, Bottom }
	public enum UITableViewCellEditingStyle : long { None = 0, Delete, Insert }
	public enum UIImagePickerControllerSourceType : long { PhotoLibrary = 0, Camera = 1, SavedPhotosAlbum = 2 }
	public enum UIGestureRecognizerState : long { Possible = 0, Began, Changed, Ended, Cancelled, Failed, Recognized = Ended }
	[Flags] public enum UISwipeGestureRecognizerDirection : ulong { Right = 1, Left = 2, Up = 4, Down = 8 }
	public enum UIViewAnimationCurve : long { EaseInOut = 0, EaseIn, EaseOut, Linear }
	[Flags] public enum UIUserNotificationType : ulong { None = 0, Badge = 1, Sound = 2, Alert = 4 }
	public enum UITextFieldViewMode : long { Never = 0, WhileEditing, UnlessEditing, Always }
	public enum UITextBorderStyle : long { None = 0, Line, Bezel, RoundedRect }
	public enum UIKeyboardType : long { Default = 0, ASCIICapable, NumbersAndPunctuation, Url, NumberPad, PhonePad, NamePhonePad, EmailAddress, DecimalPad }
	public enum UIReturnKeyType : long { Default = 0, Go, Google, Join, Next, Route, Search, Send, Yahoo, Done, EmergencyCall }
	public enum UIViewContentMode : long { ScaleToFill = 0, ScaleAspectFit, ScaleAspectFill, Redraw, Center, Top, Bottom, Left, Right, TopLeft, TopRight, BottomLeft, BottomRight }
	public enum UIButtonType : long { Custom = 0, RoundedRect, DetailDisclosure, InfoLight, InfoDark, ContactAdd, System = RoundedRect }
	public enum UIStatusBarStyle : long { Default = 0, LightContent = 1, BlackOpaque = 2 }
	public enum UIStatusBarAnimation : long { None = 0, Fade, Slide }
	public enum UIApplicationState : long { Active = 0, Inactive, Background }
	public enum UIDeviceOrientation : long { Unknown = 0, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public enum UIInterfaceOrientation : long { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 4, LandscapeRight = 3 }
	[Flags] public enum UIInterfaceOrientationMask : ulong { Portrait = 2, LandscapeLeft = 16, LandscapeRight = 8, PortraitUpsideDown = 4, All = 30 }
	public enum UIWebViewNavigationType : long { LinkClicked = 0, FormSubmitted, BackForward, Reload, FormResubmitted, Other }
	public enum UIScrollViewIndicatorStyle : long { Default = 0, Black, White }
	public enum UIViewAnimationTransition : long { None = 0, FlipFromLeft, FlipFromRight, CurlUp, CurlDown }
	[Flags] public enum UIRectEdge : ulong { None = 0, Top = 1, Left = 2, Bottom = 4, Right = 8, All = 15 }
	[Flags] public enum UIDataDetectorType : ulong { None = 0, PhoneNumber = 1, Link = 2, Address = 4, CalendarEvent = 8, All = ulong.MaxValue }

	[Flags]
	public enum UIViewAutoresizing : ulong
	{
		None = 0, FlexibleLeftMargin = 1, FlexibleWidth = 2, FlexibleRightMargin = 4, FlexibleTopMargin = 8,
		FlexibleHeight = 16, FlexibleBottomMargin = 32, FlexibleMargins = 45, FlexibleDimensions = 18, All = 63
	}

	[Flags]
	public enum UIControlState : ulong { Normal = 0, Highlighted = 1, Disabled = 2, Selected = 4, Focused = 8, Application = 0xFF0000, Reserved = 0xFF000000 }

	[Flags]
	public enum UIControlEvent : ulong
	{
		TouchDown = 1, TouchDownRepeat = 2, TouchDragInside = 4, TouchDragOutside = 8, TouchDragEnter = 16, TouchDragExit = 32,
		TouchUpInside = 64, TouchUpOutside = 128, TouchCancel = 256, ValueChanged = 4096, EditingDidBegin = 65536,
		EditingChanged = 131072, EditingDidEnd = 262144, EditingDidEndOnExit = 524288, AllTouchEvents = 4095,
		AllEditingEvents = 983040, AllEvents = 4294967295
	}

	[Flags]
	public enum UIViewAnimationOptions : ulong
	{
		LayoutSubviews = 1, AllowUserInteraction = 2, BeginFromCurrentState = 4, Repeat = 8, Autoreverse = 16,
		OverrideInheritedDuration = 32, OverrideInheritedCurve = 64, AllowAnimatedContent = 128, ShowHideTransitionViews = 256,
		OverrideInheritedOptions = 512, CurveEaseInOut = 0, CurveEaseIn = 65536, CurveEaseOut = 131072, CurveLinear = 196608,
		TransitionNone = 0, TransitionFlipFromLeft = 1048576, TransitionFlipFromRight = 2097152, TransitionCurlUp = 3145728,
		TransitionCurlDown = 4194304, TransitionCrossDissolve = 5242880, TransitionFlipFromTop = 6291456, TransitionFlipFromBottom = 7340032
	}

	public struct UIEdgeInsets
	{
		public nfloat Top, Left, Bottom, Right;
		public UIEdgeInsets(nfloat top, nfloat left, nfloat bottom, nfloat right) { Top = top; Left = left; Bottom = bottom; Right = right; }
		public static readonly UIEdgeInsets Zero = new UIEdgeInsets(0, 0, 0, 0);
		public CGRect InsetRect(CGRect r) { return new CGRect(r.X + Left, r.Y + Top, r.Width - Left - Right, r.Height - Top - Bottom); }
		public override string ToString() { return "{" + Top + ", " + Left + ", " + Bottom + ", " + Right + "}"; }
	}

	public class UIButtonEventArgs : EventArgs
	{
		public UIButtonEventArgs(nint buttonIndex) { ButtonIndex = buttonIndex; }
		public nint ButtonIndex { get; set; }
	}

	public class DraggingEventArgs : EventArgs
	{
		public DraggingEventArgs(bool willDecelerate) { Decelerate = willDecelerate; }
		public bool Decelerate { get; set; }
	}

	public class UIWebErrorArgs : EventArgs
	{
		public UIWebErrorArgs(NSError error) { Error = error; }
		public NSError Error { get; set; }
	}

	public class UIImagePickerImagePickedEventArgs : EventArgs
	{
		public UIImagePickerImagePickedEventArgs(UIImage image, NSDictionary editingInfo) { Image = image; EditingInfo = editingInfo; }
		public UIImage Image { get; set; }
		public NSDictionary EditingInfo { get; set; }
	}

	public class UIImagePickerMediaPickedEventArgs : EventArgs
	{
		/// <summary>
		/// Both image properties are set to the one image given here and Info is not read for them
		/// in this stub, unlike Xamarin.iOS, where OriginalImage and EditedImage are looked up in
		/// the info dictionary under the picker's original and edited image keys, so an unedited
		/// pick gives null for EditedImage there.
		/// </summary>
		public UIImagePickerMediaPickedEventArgs(NSDictionary info, UIImage image) { Info = info; OriginalImage = image; EditedImage = image; }
		public NSDictionary Info { get; set; }
		public UIImage OriginalImage { get; }
		public UIImage EditedImage { get; }
		/// <summary>
		/// MediaType is fixed to the image type in this stub, whereas Xamarin.iOS reads it from the
		/// info dictionary, so a picked movie reports a movie type there.
		/// </summary>
		public string MediaType { get { return "public.image"; } }
	}

	public delegate bool UITextFieldCondition(UITextField textField);
	public delegate bool UITextFieldChange(UITextField textField, NSRange range, string replacementString);
	public delegate bool UIWebLoaderControl(UIWebView webView, NSUrlRequest request, UIWebViewNavigationType navigationType);

	static class UIKitError
	{
		internal static NSError Make(string domain, nint code, string description)
		{
			return new NSError(new NSString(domain), code, NSDictionary.FromObjectAndKey(new NSString(description), NSError.LocalizedDescriptionKey));
		}
	}
}
