/*
 * Static helpers shared by the screens: input checks against the ApiGlobal patterns, toast and
 * alert wrappers, text-field margins, and small view, image and status-bar utilities. Nothing here
 * keeps state except the single kxxwConfig instance and the alert each AlertDialog holds. Each
 * call acts directly on UIKit or the toast library.
 */
using System;
using System.Text.RegularExpressions;
using Foundation;
using UIKit;
using ToastIOS;

namespace ALVOVIA.Util
{
	public static class TypeHepler
	{
		public static readonly nfloat Radius = 5;

		public static readonly UIColor DefaultColor = UIColor.White;

		/// <summary>
		/// A 4-inch screen or taller.
		/// </summary>
		public static bool isiPhone5
		{
			get { return UIScreen.MainScreen.Bounds.Height >= 568; }
		}

		public static bool IsValidMobile(string mobile)
		{
			// Regex.IsMatch succeeds on a match anywhere in the text unless the pattern itself is
			// anchored, and a null input throws ArgumentNullException.
			return Regex.IsMatch(mobile, ApiGlobal.PhoneReg);
		}

		public static bool IsValidPassword(string password)
		{
			return Regex.IsMatch(password, ApiGlobal.PasswordReg);
		}

		public static bool IsValidGuid(string guid)
		{
			return Regex.IsMatch(guid, ApiGlobal.NickNameReg);
		}

		public static string getTime()
		{
			// Gives whole seconds since the Unix epoch in UTC as decimal text, so the local time
			// zone does not change the value.
			return DateTimeOffset.Now.ToUnixTimeSeconds().ToString();
		}
	}

	/// <summary>
	/// Short messages at the bottom of the screen.
	/// </summary>
	public class Tost
	{
		public const int LENGTH_SHORT = Toast.Short;
		public const int LENGTH_LONG = Toast.Long;

		public static Toast MakeText(string text, int duration)
		{
			return Toast.MakeText(text, duration);
		}
	}

	/// <summary>
	/// A two-button question: the first button runs ok, the second cancel.
	/// </summary>
	public class AlertDialog
	{
		readonly UIAlertView alert;

		public AlertDialog(UIViewController owner, string title, string message, string ok, string cancel, Action onOk, Action onCancel)
		{
			// The ok text fills UIAlertView's cancel-button slot, which gets index 0, and cancel
			// becomes the second button at index 1.
			alert = new UIAlertView(title, message, null, ok, cancel);
			alert.Clicked += (s, e) =>
			{
				// Index 0 runs onOk and any other index runs onCancel. With a null handler, the
				// press only closes the alert.
				var action = e.ButtonIndex == 0 ? onOk : onCancel;
				if (action != null)
				{
					action();
				}
			};
		}

		public void Show()
		{
			alert.Show();
		}
	}
}

namespace ALVOVIA.Global
{
	public static class AppConst
	{
		/// <summary>
		/// This overload divides each byte by 255, so an alpha of 180 gives about 0.71 opacity over
		/// black.
		/// </summary>
		public static readonly UIColor AlertColor = UIColor.FromRGBA(0, 0, 0, 180);

		/// <summary>
		/// The service hotline.
		/// </summary>
		public const string Phone = "4000000000";
	}

	public static class AppUtil
	{
		public static void ShowMsg(string msg)
		{
			Toast.MakeText(msg).Show();
		}

		public static void AppOpenUrl(string url)
		{
			UIApplication.SharedApplication.OpenUrl(new NSUrl(url));
		}
	}
}

namespace ALVOVIA.Controls { }
namespace ALVOVIA.Config { }
namespace ALVOVIA.Data { }
namespace DSBShare { }
namespace DSMSG { }

namespace ALVOVIA
{
	public static class ViewExtensions
	{
		public static UIView FindViewByTag(this UIView view, nint tag)
		{
			return view.ViewWithTag(tag);
		}

		public static void SetWhiteGradientStatusBar(this UIViewController controller)
		{
			// Changes the status bar for the whole app, without animation.
			UIApplication.SharedApplication.SetStatusBarStyle(UIStatusBarStyle.LightContent, false);
		}

		public static void SetLeftMargin(this UITextField field, nfloat margin)
		{
			field.LeftView = new UIView(new CoreGraphics.CGRect(0, 0, margin, field.Frame.Height));
			field.LeftViewMode = UITextFieldViewMode.Always;
		}

		public static void CreateLeftMargin(this UITextField field, nfloat margin, UIColor color, bool always)
		{
			// SetLeftMargin must run first because it creates the LeftView that the next line
			// colours. The mode it sets is then replaced by the next-but-one line.
			field.SetLeftMargin(margin);
			field.LeftView.BackgroundColor = color;
			field.LeftViewMode = always ? UITextFieldViewMode.Always : UITextFieldViewMode.WhileEditing;
		}

		/// <summary>
		/// Both images come from the same picture data.
		/// </summary>
		public static bool IsSameResource(this UIImage image, UIImage other)
		{
			if (image == null || other == null)
			{
				// Two nulls count as the same, while a single null counts as different.
				return image == other;
			}
			// Compares the PNG encodings byte for byte, so two distinct UIImage objects match
			// whenever their encodings are identical.
			return image.AsPNG().ToArray().AsSpan().SequenceEqual(other.AsPNG().ToArray());
		}

		public static void ToToast(this string text, ToastPosition position)
		{
			// Top and Center map to their own gravities, and any other position shows the toast at
			// the bottom.
			Toast.MakeText(text).SetGravity(position == ToastPosition.Top ? ToastGravity.TOP
				: position == ToastPosition.Center ? ToastGravity.CENTER : ToastGravity.BOTTOM).Show();
		}
	}

	public partial class kxxwConfig
	{
		public static readonly string KEY_ACCOUNT_USERID = "account_userid";

		/// <summary>
		/// Created once when the type is initialized, so Instance always returns this same object.
		/// </summary>
		static readonly kxxwConfig instance = new kxxwConfig();
		public static kxxwConfig Instance { get { return instance; } }
	}
}
