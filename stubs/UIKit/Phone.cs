// Stand-in for the phone itself: starts the app delegate, then takes a person's actions as text commands
// (open, type, tap, drag, scroll, bar, alert, pick, back, wait, screen) and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Foundation;
using CoreGraphics;

namespace UIKit
{
	public static class Phone
	{
		internal static readonly List<UIAlertView> Alerts = new List<UIAlertView>();

		/// <summary>Starts the app: the delegate class found by name gets FinishedLaunching, then the loop runs briefly.</summary>
		public static void Start(string delegateClassName)
		{
			MainLoop.Attach();
			var type = ObjC.FindType(delegateClassName, typeof(UIApplicationDelegate));
			if (type == null) throw new InvalidOperationException("no application delegate class named " + delegateClassName);
			var app = new UIApplication();
			UIApplication.SharedApplication = app;
			Guard(() =>
			{
				var d = (UIApplicationDelegate)ObjC.Create(type);
				app.Delegate = d;
				// Launch options are an empty NSDictionary here, while an ordinary launch on iOS
				// passes null, so app code that tests the options for null takes its other branch.
				d.FinishedLaunching(app, new NSDictionary());
				d.OnActivated(app);
			});
			MainLoop.Run(200);
		}

		/// <summary>Runs one command, then ~50 ms of the main loop; returns the lines printed meanwhile.</summary>
		public static List<string> Do(string commandLine)
		{
			int start;
			lock (PhoneLog.Lines) start = PhoneLog.Lines.Count;
			Guard(() => Run(commandLine.Trim()));
			MainLoop.Run(50);
			lock (PhoneLog.Lines) return PhoneLog.Lines.Skip(start).ToList();
		}

		/// <summary>Drops the app and its windows so a new Start can run in this process.</summary>
		public static void Reset()
		{
			Alerts.Clear();
			UIResponder.FirstResponder = null;
			UIApplication.SharedApplication = null;
			UINavigationBar.ResetAppearance();
		}

		public static UIWindow Window
		{
			get
			{
				var app = UIApplication.SharedApplication;
				return app == null ? null : app.Delegate?.Window ?? app.KeyWindow ?? app.Windows.FirstOrDefault();
			}
		}

		/// <summary>The controller on top: presented ones first, then navigation tops and selected tabs.</summary>
		public static UIViewController Top { get { var c = Chain(); return c.Count == 0 ? null : c[c.Count - 1]; } }

		/// <summary>The controllers a person has stacked up, bottom first (containers left out).</summary>
		static List<UIViewController> Chain()
		{
			var list = new List<UIViewController>();
			var vc = Window?.RootViewController;
			while (vc != null)
			{
				if (vc is UINavigationController n && n.TopViewController != null)
				{
					var shown = n.PresentedViewController;
					list.AddRange(n.ViewControllers.Take(n.ViewControllers.Length - (shown == null ? 1 : 0)));
					vc = shown ?? n.TopViewController;
					continue;
				}
				if (vc is UITabBarController t && t.SelectedViewController != null && t.PresentedViewController == null) { vc = t.SelectedViewController; continue; }
				list.Add(vc);
				vc = vc.PresentedViewController;
			}
			return list;
		}

		static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				PhoneLog.Print("[exception] " + e.GetType().FullName + ": " + e.Message);
			}
		}

		static void Say(string s) { PhoneLog.Print("[phone] " + s); }

		static void Run(string line)
		{
			var sp = line.IndexOf(' ');
			var cmd = sp < 0 ? line : line.Substring(0, sp);
			var rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
			var words = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			switch (cmd)
			{
				case "open": Open(words); break;
				case "type":
				{
					var i = rest.IndexOf(' ');
					var name = i < 0 ? rest : rest.Substring(0, i);
					var text = i < 0 ? "" : rest.Substring(i + 1);
					var v = Find(name);
					if (v is UITextField f) f.Type(text);
					else if (v is UITextView t) t.Type(text);
					else Say("no text field " + name);
					break;
				}
				case "tap":
				{
					int n = 1;
					var key = rest;
					var v = Find(key);
					if (v == null && words.Length > 1 && int.TryParse(words[words.Length - 1], out n)) { key = rest.Substring(0, rest.LastIndexOf(' ')).Trim(); v = Find(key); }
					else n = 1;
					if (v == null) Say("nothing shows " + key); else Tap(v, n);
					break;
				}
				case "drag":
				{
					if (words.Length < 3) { Say("drag <text> <dx> <dy>"); break; }
					var dx = double.Parse(words[words.Length - 2], CultureInfo.InvariantCulture);
					var dy = double.Parse(words[words.Length - 1], CultureInfo.InvariantCulture);
					var key = string.Join(" ", words.Take(words.Length - 2));
					var v = Find(key);
					if (v == null) Say("nothing shows " + key); else Drag(v, dx, dy);
					break;
				}
				case "scroll":
				{
					if (words.Length < 3) { Say("scroll <outlet> <x> <y>"); break; }
					var v = Find(words[0]);
					var s = v as UIScrollView ?? (v as UIWebView)?.ScrollView;
					if (s == null) { Say("no scroll view " + words[0]); break; }
					(s as UITableView)?.EnsureLoaded();
					s.Drag(new CGPoint(double.Parse(words[1], CultureInfo.InvariantCulture), double.Parse(words[2], CultureInfo.InvariantCulture)));
					break;
				}
				case "bar":
				{
					UIBarButtonItem item = null;
					for (var c = Top; c != null && item == null; c = c.ParentViewController) item = c.NavigationItem.RightBarButtonItem;
					if (item == null) Say("no bar button"); else item.Tap();
					break;
				}
				case "alert":
				{
					if (Alerts.Count == 0) { Say("no alert on screen"); break; }
					Alerts[Alerts.Count - 1].Press(words.Length > 0 ? int.Parse(words[0], CultureInfo.InvariantCulture) : 0);
					break;
				}
				case "pick":
				{
					var picker = Chain().OfType<UIImagePickerController>().LastOrDefault();
					if (picker == null) { Say("no image picker on screen"); break; }
					if (rest == "") { picker.Cancel(); break; }
					var img = File.Exists(rest) ? UIImage.FromFile(Path.GetFullPath(rest)) : UIImage.FromBundle(rest);
					if (img == null) Say("no image " + rest); else picker.Pick(img);
					break;
				}
				case "back":
				{
					var top = Top;
					if (top == null) break;
					var nav = top.NavigationController;
					if (nav != null && nav.ViewControllers.Length > 1 && nav.PresentedViewController == null) nav.PopViewController(true);
					else if (top.PresentingViewController != null || nav?.PresentingViewController != null) top.DismissViewController(true, null);
					else Say("nothing to go back to");
					break;
				}
				case "wait": MainLoop.Run(words.Length > 0 ? int.Parse(words[0], CultureInfo.InvariantCulture) : 1000); break;
				case "screen": Screen(); break;
				default: Say("unknown command " + cmd); break;
			}
		}

		// open <Controller> [field=value ...] [field=value ...]: the public fields or properties named are set before the push.
		static void Open(string[] words)
		{
			var name = words.Length == 0 ? "" : words[0];
			var type = ObjC.FindType(name, typeof(UIViewController));
			if (type == null) { Say("no controller " + name); return; }
			var vc = (UIViewController)ObjC.Create(type);
			foreach (var pair in words.Skip(1))
			{
				var i = pair.IndexOf('=');
				var key = i < 0 ? pair : pair.Substring(0, i);
				var value = i < 0 ? "" : pair.Substring(i + 1);
				var field = type.GetField(key);
				var prop = type.GetProperty(key);
				var kind = field?.FieldType ?? prop?.PropertyType;
				if (kind == null) { Say("no field " + key + " on " + name); continue; }
				var v = Convert.ChangeType(value, kind, CultureInfo.InvariantCulture);
				if (field != null) field.SetValue(vc, v); else prop.SetValue(vc, v);
			}
			var w = Window;
			var nav = Top?.NavigationController ?? w?.RootViewController as UINavigationController;
			if (nav != null) { nav.PushViewController(vc, true); return; }
			if (w == null) { w = new UIWindow(); if (UIApplication.SharedApplication?.Delegate != null) UIApplication.SharedApplication.Delegate.Window = w; }
			PhoneLog.Print("[push] " + type.Name);
			w.RootViewController = new UINavigationController(vc);
			w.MakeKeyAndVisible();
		}

		// ---- finding what a person points at ----

		static string TextOf(UIView v)
		{
			if (v is UILabel l) return l.Text;
			if (v is UIButton b) return b.CurrentTitle ?? b.TitleLabel.Text;
			if (v is UITextField f) return f.Text;
			if (v is UITextView t) return t.Text;
			if (v is UIWebView w) return w.Request?.Url?.AbsoluteString;
			return null;
		}

		static IEnumerable<UIView> Tree(UIView v)
		{
			(v as UITableView)?.EnsureLoaded();
			yield return v;
			foreach (var s in v.Subviews) foreach (var d in Tree(s)) yield return d;
		}

		static bool Shown(UIView v) { for (; v != null; v = v.Superview) if (v.Hidden) return false; return true; }

		/// <summary>An outlet (or view-valued member) of the top controller by name, else a view showing that text.</summary>
		static UIView Find(string key)
		{
			var top = Top;
			if (top == null) return null;
			foreach (var o in NibLoader.Outlets(top.GetType()))
				if (o.Name == key && o.Get(top) is UIView ov) return ov;
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (var t = top.GetType(); t != null && t.Assembly != typeof(UIView).Assembly; t = t.BaseType)
			{
				var f = t.GetField(key, all | BindingFlags.DeclaredOnly);
				if (f != null && f.GetValue(top) is UIView fv) return fv;
				var p = t.GetProperty(key, all | BindingFlags.DeclaredOnly);
				if (p != null && p.GetIndexParameters().Length == 0 && p.GetValue(top) is UIView pv) return pv;
			}
			foreach (var root in new[] { top.View, Window })
			{
				if (root == null) continue;
				var hits = Tree(root).Where(v => TextOf(v) == key || v.AccessibilityLabel == key || (v as UITextField)?.Placeholder == key).ToList();
				var hit = hits.LastOrDefault(Shown) ?? hits.LastOrDefault();
				if (hit != null) return hit;
			}
			return null;
		}

		static bool Reachable(UIView v)
		{
			for (var p = v; p != null; p = p.Superview) if (p.Hidden || (p != v && !p.UserInteractionEnabled)) return false;
			return true;
		}

		static void Tap(UIView v, int n)
		{
			if (!Reachable(v)) { Say("cannot reach " + v.GetType().Name + " (hidden or not touchable)"); return; }
			for (var p = v; p != null; p = p.Superview)
			{
				if (!p.UserInteractionEnabled) continue;
				if (p is UIControl c)
				{
					if (!c.Enabled) Say(c.GetType().Name + " is disabled");
					else for (int i = 0; i < n; i++) c.SendActionForControlEvents(UIControlEvent.TouchUpInside);
					return;
				}
				var taps = p.GestureRecognizers.OfType<UITapGestureRecognizer>().Where(g => g.Enabled).ToList();
				if (taps.Count > 0)
				{
					for (int i = 1; i <= n; i++)
						foreach (var g in taps)
							if (g.NumberOfTapsRequired <= 1 || i % g.NumberOfTapsRequired == 0) g.Fire(UIGestureRecognizerState.Recognized);
					return;
				}
				if (p is UITableViewCell cell && cell.Superview is UITableView table) { for (int i = 0; i < n; i++) table.Tap(cell); return; }
			}
			Say(v.GetType().Name + " does not respond to taps");
		}

		static void Drag(UIView v, double dx, double dy)
		{
			if (!Reachable(v)) { Say("cannot reach " + v.GetType().Name + " (hidden or not touchable)"); return; }
			for (var p = v; p != null; p = p.Superview)
			{
				var lp = p.GestureRecognizers.OfType<UILongPressGestureRecognizer>().Where(g => g.Enabled).ToList();
				var pan = p.GestureRecognizers.OfType<UIPanGestureRecognizer>().Where(g => g.Enabled).ToList();
				if (lp.Count + pan.Count == 0) continue;
				foreach (var g in lp) g.Fire(UIGestureRecognizerState.Began);
				foreach (var g in pan) { g.SetTranslation(CGPoint.Empty, p.Superview); g.Fire(UIGestureRecognizerState.Began); }
				// Each pan recognizer gets a single Changed carrying the whole offset, where UIKit
				// reports Changed many times as the finger moves. Long-press recognizers begin at
				// once, without the hold time UIKit waits for.
				foreach (var g in pan) { g.SetTranslation(new CGPoint(dx, dy), p.Superview); g.Fire(UIGestureRecognizerState.Changed); }
				foreach (var g in lp) g.Fire(UIGestureRecognizerState.Changed);
				foreach (var g in pan) g.Fire(UIGestureRecognizerState.Ended);
				foreach (var g in lp) g.Fire(UIGestureRecognizerState.Ended);
				return;
			}
			Say(v.GetType().Name + " cannot be dragged");
		}

		// ---- what the screen shows ----

		static void Screen()
		{
			var top = Top;
			if (top == null) { PhoneLog.Print("(nothing on screen)"); return; }
			PhoneLog.Print(top.GetType().Name);
			foreach (var o in NibLoader.Outlets(top.GetType()))
			{
				var v = o.Get(top) as UIView;
				if (v == null) { PhoneLog.Print("  " + o.Type.Name + " " + o.Name + " null"); continue; }
				var line = "  " + v.GetType().Name + " " + o.Name + " \"" + (TextOf(v) ?? "") + "\"";
				if (!Shown(v)) line += " hidden";
				var img = (v as UIImageView)?.Image ?? (v as UIButton)?.CurrentImage;
				if (img != null) line += " image=" + (img.Name ?? "data");
				PhoneLog.Print(line);
				if (v is UITableView table)
				{
					table.EnsureLoaded();
					var cells = table.VisibleCells;
					for (int i = 0; i < cells.Length; i++)
						PhoneLog.Print("    [" + i + "] " + string.Join(" | ", Tree(cells[i]).Select(TextOf).Where(s => !string.IsNullOrEmpty(s))));
				}
			}
			// Labels and buttons that are no outlets (a category bar's items, say), as a person reads them.
			var outlets = new HashSet<UIView>(NibLoader.Outlets(top.GetType()).Select(o => o.Get(top) as UIView).Where(v => v != null));
			var others = Tree(top.View).Where(v => (v is UILabel || v is UIButton) && !outlets.Contains(v) && Shown(v)
				&& !Ancestors(v).Any(a => a is UITableView) && !string.IsNullOrEmpty(TextOf(v))).Select(TextOf).ToList();
			if (others.Count > 0) PhoneLog.Print("  views: " + string.Join(" | ", others));
			PhoneLog.Print("stack: " + string.Join(" > ", Chain().Select(c => c.GetType().Name)));
		}

		static IEnumerable<UIView> Ancestors(UIView v)
		{
			for (var p = v.Superview; p != null; p = p.Superview) yield return p;
		}
	}
}
