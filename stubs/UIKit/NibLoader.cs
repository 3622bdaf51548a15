// Stand-in for the iOS nib loader and the Objective-C runtime's lookups (classes by name, exported methods).
//
// A controller's view (first read of UIViewController.View) is built like this: a root UIView (0,0,320,568);
// each [Outlet] property of the controller (its class and bases) gets a new instance of its declared type,
// added to the root view; then, when Resources/<NibName or class name>.xib exists, the views it lists are
// created too. UINib.FromName(name).Instantiate (table cells) does the same with the xib's root class.
//
// Xib format (plain XML, one element per view, nesting = subviews):
//   <view class="NewsTableViewCell" frame="0,0,320,80" backgroundColor="#EFEFF4">   root: applies to the root view
//     <label outlet="lTitle" text="Title" frame="10,10,300,20"/>                  outlet: binds that [Outlet]
//     <view tag="101" frame="0,40,320,40" hidden="true">
//       <button tag="108" title="Next" image="btn_next"/>
//       <imageView tag="102" image="Images/logo.png"/>
//     </view>
//   </view>
// Element names: view label button textField textView imageView scrollView tableView webView progressView
// activityIndicatorView pageControl tableViewCell, or any class name in class="...".
// Attributes: outlet tag frame="x,y,w,h" text title placeholder image hidden alpha backgroundColor="#RRGGBB[AA]"
// userInteractionEnabled secureTextEntry lines accessibilityLabel.
// Outlets the xib does not list are still created (added to the root view); the views made get AwakeFromNib.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Foundation;
using CoreGraphics;

namespace UIKit
{
	static class NibLoader
	{
		internal static string BundleRoot { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		static readonly Dictionary<string, Type> kinds = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
		{
			{ "view", typeof(UIView) }, { "label", typeof(UILabel) }, { "button", typeof(UIButton) }, { "textField", typeof(UITextField) },
			{ "textView", typeof(UITextView) }, { "imageView", typeof(UIImageView) }, { "scrollView", typeof(UIScrollView) },
			{ "tableView", typeof(UITableView) }, { "webView", typeof(UIWebView) }, { "progressView", typeof(UIProgressView) },
			{ "activityIndicatorView", typeof(UIActivityIndicatorView) }, { "pageControl", typeof(UIPageControl) },
			{ "tableViewCell", typeof(UITableViewCell) },
		};

		static XElement ReadXib(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			var path = Path.Combine(BundleRoot, name + ".xib");
			return File.Exists(path) ? XDocument.Load(path).Root : null;
		}

		/// <summary>The root view of a controller with its outlets and xib views.</summary>
		internal static UIView LoadController(UIViewController owner)
		{
			var root = new UIView(UIScreen.MainScreen.Bounds);
			var made = new List<UIView>();
			Populate(owner, root, ReadXib(owner.NibName ?? ObjC.RegisteredName(owner.GetType())), made);
			foreach (var v in made) v.AwakeFromNib();
			return root;
		}

		/// <summary>The top-level view of a nib (a table cell, usually), with its outlets and subviews.</summary>
		internal static UIView LoadView(string nibName)
		{
			var xib = ReadXib(nibName);
			var cls = (string)xib?.Attribute("class");
			var type = (cls != null ? ObjC.FindType(cls, typeof(UIView)) : null) ?? ObjC.FindType(nibName, typeof(UIView))
				?? (xib != null && kinds.ContainsKey(xib.Name.LocalName) ? kinds[xib.Name.LocalName] : typeof(UIView));
			var view = (UIView)ObjC.Create(type);
			if (view.Frame.IsEmpty) view.Frame = new CGRect(0, 0, 320, view is UITableViewCell ? 44 : 568);
			var made = new List<UIView>();
			Populate(view, view is UITableViewCell c ? c.ContentView : view, xib, made);
			foreach (var v in made) v.AwakeFromNib();
			view.AwakeFromNib();
			return view;
		}

		static void Populate(NSObject owner, UIView host, XElement xib, List<UIView> made)
		{
			var outlets = Outlets(owner.GetType()).ToDictionary(o => o.Name);
			var bound = new HashSet<string>();
			if (xib != null)
			{
				Apply(host, xib, true);
				foreach (var e in xib.Elements()) Build(e, host, outlets, bound, owner, made);
			}
			foreach (var o in outlets.Values)
			{
				if (bound.Contains(o.Name) || !typeof(UIView).IsAssignableFrom(o.Type) || o.Type.IsAbstract) continue;
				var v = (UIView)ObjC.Create(o.Type);
				if (v.Frame.IsEmpty) v.Frame = DefaultFrame(v, host);
				host.AddSubview(v);
				o.Set(owner, v);
				made.Add(v);
			}
		}

		static CGRect DefaultFrame(UIView v, UIView host)
		{
			return v is UIScrollView || v is UIWebView ? new CGRect(0, 0, host.Frame.Width, host.Frame.Height) : new CGRect(0, 0, host.Frame.Width, 44);
		}

		static void Build(XElement e, UIView parent, Dictionary<string, Outlet> outlets, HashSet<string> bound, NSObject owner, List<UIView> made)
		{
			var cls = (string)e.Attribute("class");
			Type type = cls != null ? ObjC.FindType(cls, typeof(UIView)) : null;
			Type kind;
			if (type == null && kinds.TryGetValue(e.Name.LocalName, out kind)) type = kind;
			type = type ?? ObjC.FindType(e.Name.LocalName, typeof(UIView)) ?? typeof(UIView);
			Outlet outlet = null;
			var name = (string)e.Attribute("outlet");
			if (name != null && outlets.TryGetValue(name, out outlet) && !outlet.Type.IsAssignableFrom(type) && !outlet.Type.IsAbstract) type = outlet.Type;
			var v = (UIView)ObjC.Create(type);
			if (v.Frame.IsEmpty) v.Frame = DefaultFrame(v, parent);
			Apply(v, e, false);
			parent.AddSubview(v);
			made.Add(v);
			if (outlet != null && outlet.Type.IsInstanceOfType(v)) { outlet.Set(owner, v); bound.Add(name); }
			foreach (var c in e.Elements()) Build(c, v, outlets, bound, owner, made);
		}

		static void Apply(UIView v, XElement e, bool root)
		{
			foreach (var a in e.Attributes())
			{
				var s = a.Value;
				switch (a.Name.LocalName)
				{
					case "tag": v.Tag = int.Parse(s, CultureInfo.InvariantCulture); break;
					case "frame":
						var n = s.Split(',').Select(x => double.Parse(x.Trim(), CultureInfo.InvariantCulture)).ToArray();
						v.Frame = new CGRect(n[0], n[1], n[2], n[3]); break;
					case "hidden": v.Hidden = bool.Parse(s); break;
					case "alpha": v.Alpha = (nfloat)double.Parse(s, CultureInfo.InvariantCulture); break;
					case "userInteractionEnabled": v.UserInteractionEnabled = bool.Parse(s); break;
					case "accessibilityLabel": v.AccessibilityLabel = s; break;
					case "backgroundColor": v.BackgroundColor = Color(s); break;
					case "text":
						if (v is UILabel l) l.Text = s; else if (v is UITextField f) f.Text = s; else if (v is UITextView t) t.Text = s;
						else if (v is UIButton b0) b0.SetTitle(s, UIControlState.Normal); break;
					case "title": if (v is UIButton b) b.SetTitle(s, UIControlState.Normal); break;
					case "placeholder": if (v is UITextField p) p.Placeholder = s; break;
					case "secureTextEntry": if (v is UITextField q) q.SecureTextEntry = bool.Parse(s); break;
					case "lines": if (v is UILabel ll) ll.Lines = int.Parse(s, CultureInfo.InvariantCulture); break;
					case "image":
						var img = UIImage.FromBundle(s);
						if (v is UIImageView iv) iv.Image = img; else if (v is UIButton bi) bi.SetImage(img, UIControlState.Normal); break;
				}
			}
		}

		static UIColor Color(string s)
		{
			s = s.TrimStart('#');
			int h(int i) => int.Parse(s.Substring(i, 2), NumberStyles.HexNumber);
			return UIColor.FromRGBA(h(0), h(2), h(4), s.Length >= 8 ? h(6) : 255);
		}

		internal class Outlet
		{
			public string Name; public Type Type; public MemberInfo Member;
			public void Set(object owner, object value)
			{
				if (Member is PropertyInfo p) p.SetValue(owner, value); else ((FieldInfo)Member).SetValue(owner, value);
			}
			public object Get(object owner) { return Member is PropertyInfo p ? p.GetValue(owner) : ((FieldInfo)Member).GetValue(owner); }
		}

		/// <summary>The [Outlet] properties of the class and its bases (outside UIKit), bases first.</summary>
		internal static List<Outlet> Outlets(Type type)
		{
			var list = new List<Outlet>();
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (var t = type; t != null && t.Assembly != typeof(UIView).Assembly && t != typeof(NSObject); t = t.BaseType)
			{
				var here = new List<Outlet>();
				foreach (var p in t.GetProperties(all))
				{
					var a = p.GetCustomAttribute<OutletAttribute>();
					if (a != null && p.CanWrite && p.GetIndexParameters().Length == 0) here.Add(new Outlet { Name = a.Name ?? p.Name, Type = p.PropertyType, Member = p });
				}
				list.InsertRange(0, here);
			}
			return list;
		}
	}

	/// <summary>The runtime's lookups: classes by registered name, methods by exported selector.</summary>
	static class ObjC
	{
		static readonly Dictionary<string, Type> cache = new Dictionary<string, Type>();

		internal static string RegisteredName(Type t)
		{
			var r = t.GetCustomAttribute<RegisterAttribute>(false);
			return r?.Name ?? t.Name;
		}

		static IEnumerable<Type> Types(Assembly a)
		{
			try { return a.GetTypes(); }
			catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
		}

		static Type Search(string name, Type baseType)
		{
			var asms = AppDomain.CurrentDomain.GetAssemblies().ToList();
			var entry = Assembly.GetEntryAssembly();
			if (entry != null && !asms.Contains(entry)) asms.Insert(0, entry);
			foreach (var a in asms)
				foreach (var t in Types(a))
					if (baseType.IsAssignableFrom(t) && (t.Name == name || t.FullName == name || RegisteredName(t) == name)) return t;
			return null;
		}

		/// <summary>The class registered (or named) so, deriving from baseType; referenced assemblies are loaded when needed.</summary>
		internal static Type FindType(string name, Type baseType)
		{
			if (string.IsNullOrEmpty(name)) return null;
			var key = baseType.FullName + "/" + name;
			Type t;
			lock (cache) if (cache.TryGetValue(key, out t) && t != null) return t;
			t = Search(name, baseType);
			if (t == null)
			{
				foreach (var a in AppDomain.CurrentDomain.GetAssemblies().ToArray())
					foreach (var r in a.GetReferencedAssemblies())
						try { Assembly.Load(r); } catch (Exception) { }
				t = Search(name, baseType);
			}
			lock (cache) cache[key] = t;
			return t;
		}

		/// <summary>A new instance: the constructor taking these arguments, else (), else (IntPtr.Zero), else (CGRect).</summary>
		internal static object Create(Type t, params object[] args)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			if (args.Length > 0)
			{
				var types = args.Select(a => a?.GetType() ?? typeof(object)).ToArray();
				var c = t.GetConstructor(all, null, types, null);
				if (c != null) return Invoke(c, args);
			}
			var none = t.GetConstructor(all, null, Type.EmptyTypes, null);
			if (none != null) return Invoke(none, null);
			var ptr = t.GetConstructor(all, null, new[] { typeof(IntPtr) }, null);
			if (ptr != null) return Invoke(ptr, new object[] { IntPtr.Zero });
			var rect = t.GetConstructor(all, null, new[] { typeof(CGRect) }, null);
			if (rect != null) return Invoke(rect, new object[] { CGRect.Empty });
			throw new MissingMethodException(t.FullName + " has no constructor the runtime can call");
		}

		static object Invoke(ConstructorInfo c, object[] args)
		{
			try { return c.Invoke(args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		/// <summary>The method exported under the selector on the object's class; UIKit's own defaults only when allowed.</summary>
		static MethodInfo Find(object target, string selector, bool withDefaults)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (var t = target.GetType(); t != null && t != typeof(NSObject); t = t.BaseType)
			{
				if (!withDefaults && t.Assembly == typeof(UIView).Assembly) break;
				foreach (var m in t.GetMethods(all))
				{
					var ex = m.GetCustomAttribute<ExportAttribute>(true);
					if (ex != null && ex.Selector == selector) return m;
				}
			}
			return null;
		}

		static object Call(MethodInfo m, object target, object[] args)
		{
			var n = m.GetParameters().Length;
			var pass = new object[n];
			Array.Copy(args, pass, Math.Min(n, args.Length));
			try { return m.Invoke(target, pass); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		/// <summary>Sends the message: calls the exported method (UIKit's defaults included); null when none.</summary>
		internal static object Send(object target, string selector, params object[] args)
		{
			var m = target == null ? null : Find(target, selector, true);
			return m == null ? null : Call(m, target, args);
		}

		/// <summary>Calls the method the app itself exported under the selector; false when it has none.</summary>
		internal static bool TrySend(object target, string selector, params object[] args)
		{
			var m = target == null ? null : Find(target, selector, false);
			if (m == null) return false;
			Call(m, target, args);
			return true;
		}
	}
}
