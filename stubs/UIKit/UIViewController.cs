// Stand-in for UIKit's view controllers: the view loads through the nib loader on first read; navigation,
// presentation and the image picker print what a person would see through PhoneLog.
using System;
using System.Collections.Generic;
using System.Linq;
using Foundation;
using CoreGraphics;

namespace UIKit
{
	public class UIViewController : UIResponder
	{
		UIView view;
		UINavigationItem navigationItem;
		readonly List<UIViewController> children = new List<UIViewController>();
		internal bool appeared;

		public UIViewController() { }
		public UIViewController(IntPtr handle) : base(handle) { }
		public UIViewController(string nibName, NSBundle bundle) { NibName = nibName; NibBundle = bundle; }

		public string NibName { get; private set; }
		public NSBundle NibBundle { get; private set; }

		public virtual UIView View
		{
			get
			{
				if (view == null)
				{
					LoadView();
					if (view == null) view = new UIView(UIScreen.MainScreen.Bounds);
					ViewDidLoad();
				}
				return view;
			}
			set { view = value; }
		}
		public virtual bool IsViewLoaded { get { return view != null; } }

		/// <summary>Builds the view: the nib loader makes the outlets and the xib's views.</summary>
		public virtual void LoadView() { view = NibLoader.LoadController(this); }
		public virtual void ViewDidLoad() { }
		public virtual void ViewWillAppear(bool animated) { }
		public virtual void ViewDidAppear(bool animated) { }
		public virtual void ViewWillDisappear(bool animated) { }
		public virtual void ViewDidDisappear(bool animated) { }
		public virtual void ViewWillLayoutSubviews() { }
		public virtual void ViewDidLayoutSubviews() { }
		public virtual void ViewWillUnload() { }
		public virtual void ViewDidUnload() { }
		public virtual void DidReceiveMemoryWarning() { }
		public virtual void WillMoveToParentViewController(UIViewController parent) { }
		public virtual void DidMoveToParentViewController(UIViewController parent) { }
		public virtual bool PrefersStatusBarHidden() { return false; }
		public virtual UIStatusBarStyle PreferredStatusBarStyle() { return UIStatusBarStyle.Default; }
		public virtual void SetNeedsStatusBarAppearanceUpdate() { }

		string title;
		public virtual string Title { get { return title; } set { title = value; NavigationItem.Title = value; } }
		public virtual UINavigationItem NavigationItem { get { return navigationItem ?? (navigationItem = new UINavigationItem(title)); } }
		public virtual UIViewController ParentViewController { get; internal set; }
		public virtual UIViewController[] ChildViewControllers { get { return children.ToArray(); } }
		public virtual UINavigationController NavigationController
		{
			get { for (var p = ParentViewController; p != null; p = p.ParentViewController) if (p is UINavigationController n) return n; return null; }
		}
		public virtual UITabBarController TabBarController
		{
			get { for (var p = ParentViewController; p != null; p = p.ParentViewController) if (p is UITabBarController t) return t; return null; }
		}
		/// <summary>
		/// This stub always returns the shared Main storyboard, while UIKit returns the storyboard
		/// the controller was instantiated from, and null for a controller built in code.
		/// </summary>
		public virtual UIStoryboard Storyboard { get { return UIStoryboard.Main; } }
		public virtual UIViewController PresentedViewController { get; internal set; }
		public virtual UIViewController PresentingViewController { get; internal set; }
		public virtual UIModalPresentationStyle ModalPresentationStyle { get; set; }
		public virtual UIModalTransitionStyle ModalTransitionStyle { get; set; }
		public virtual bool HidesBottomBarWhenPushed { get; set; }
		public virtual bool AutomaticallyAdjustsScrollViewInsets { get; set; } = true;
		public virtual UIRectEdge EdgesForExtendedLayout { get; set; } = UIRectEdge.All;
		public virtual bool DefinesPresentationContext { get; set; }
		public virtual CGSize PreferredContentSize { get; set; }

		public virtual void AddChildViewController(UIViewController childController)
		{
			if (childController == null) throw new ArgumentNullException(nameof(childController));
			childController.RemoveFromParentViewController();
			childController.WillMoveToParentViewController(this);
			children.Add(childController);
			childController.ParentViewController = this;
		}
		public virtual void RemoveFromParentViewController()
		{
			if (ParentViewController == null) return;
			ParentViewController.children.Remove(this);
			ParentViewController = null;
			DidMoveToParentViewController(null);
		}
		internal void SetChildren(IEnumerable<UIViewController> list)
		{
			foreach (var c in children) c.ParentViewController = null;
			children.Clear();
			foreach (var c in list) { c.ParentViewController?.children.Remove(c); children.Add(c); c.ParentViewController = this; }
		}

		/// <summary>Loads the view and tells it it is on screen (its visible child too).</summary>
		internal virtual void Appear(bool animated)
		{
			var v = View;
			if (appeared) return;
			appeared = true;
			ViewWillAppear(animated);
			ViewDidAppear(animated);
		}
		internal virtual void Disappear(bool animated)
		{
			if (!appeared) return;
			appeared = false;
			ViewWillDisappear(animated);
			ViewDidDisappear(animated);
		}

		/// <summary>
		/// When this controller is already presenting, this stub walks to the topmost presented
		/// controller and presents from there, while UIKit refuses a second presentation from a
		/// controller that is already presenting and logs a warning.
		/// </summary>
		public virtual void PresentViewController(UIViewController viewControllerToPresent, bool animated, Action completionHandler)
		{
			if (viewControllerToPresent == null) throw new ArgumentNullException(nameof(viewControllerToPresent));
			var host = this;
			while (host.PresentedViewController != null) host = host.PresentedViewController;
			PhoneLog.Print("[present] " + viewControllerToPresent.GetType().Name);
			host.PresentedViewController = viewControllerToPresent;
			viewControllerToPresent.PresentingViewController = host;
			host.Disappear(animated);
			viewControllerToPresent.Appear(animated);
			if (completionHandler != null) MainLoop.Post(completionHandler);
		}
		public virtual void PresentModalViewController(UIViewController modalViewController, bool animated) { PresentViewController(modalViewController, animated, null); }
		public virtual void ShowViewController(UIViewController vc, NSObject sender)
		{
			if (NavigationController != null) NavigationController.PushViewController(vc, true);
			else PresentViewController(vc, true, null);
		}

		public virtual void DismissViewController(bool animated, Action completionHandler)
		{
			UIViewController shown = PresentedViewController;
			if (shown == null)
				for (var c = this; c != null && shown == null; c = c.ParentViewController)
					if (c.PresentingViewController != null) shown = c;
			if (shown != null)
			{
				if (shown.PresentedViewController != null) shown.DismissViewController(false, null);
				PhoneLog.Print("[dismiss] " + shown.GetType().Name);
				shown.Disappear(animated);
				var host = shown.PresentingViewController;
				if (host != null) host.PresentedViewController = null;
				shown.PresentingViewController = null;
				host?.Appear(animated);
			}
			if (completionHandler != null) MainLoop.Post(completionHandler);
		}
		public virtual void DismissModalViewController(bool animated) { DismissViewController(animated, null); }
	}

	public class UINavigationItem : NSObject
	{
		public UINavigationItem() { }
		public UINavigationItem(string title) { Title = title; }
		public virtual string Title { get; set; }
		public virtual UIView TitleView { get; set; }
		public virtual UIBarButtonItem RightBarButtonItem { get; set; }
		public virtual UIBarButtonItem LeftBarButtonItem { get; set; }
		public virtual UIBarButtonItem BackBarButtonItem { get; set; }
		public virtual UIBarButtonItem[] RightBarButtonItems { get; set; }
		public virtual UIBarButtonItem[] LeftBarButtonItems { get; set; }
		public virtual bool HidesBackButton { get; set; }
		public virtual void SetHidesBackButton(bool hides, bool animated) { HidesBackButton = hides; }
		public virtual void SetRightBarButtonItem(UIBarButtonItem item, bool animated) { RightBarButtonItem = item; }
		public virtual void SetLeftBarButtonItem(UIBarButtonItem item, bool animated) { LeftBarButtonItem = item; }
	}

	public class UIBarButtonItem : NSObject
	{
		public UIBarButtonItem() { }
		public UIBarButtonItem(UIImage image, UIBarButtonItemStyle style, EventHandler handler) { Image = image; Style = style; if (handler != null) Clicked += handler; }
		public UIBarButtonItem(string title, UIBarButtonItemStyle style, EventHandler handler) { Title = title; Style = style; if (handler != null) Clicked += handler; }
		/// <summary>
		/// In this stub the title becomes the name of the enum member, while in UIKit a system
		/// item's Title stays null.
		/// </summary>
		public UIBarButtonItem(UIBarButtonSystemItem systemItem, EventHandler handler) { Title = systemItem.ToString(); if (handler != null) Clicked += handler; }
		public UIBarButtonItem(UIBarButtonSystemItem systemItem) { Title = systemItem.ToString(); }
		public UIBarButtonItem(UIView customView) { CustomView = customView; }
		public UIBarButtonItem(UIImage image, UIBarButtonItemStyle style, NSObject target, ObjCRuntime.Selector action) : this(image, style, (s, e) => ObjC.Send(target, action.Name, s)) { }
		public UIBarButtonItem(string title, UIBarButtonItemStyle style, NSObject target, ObjCRuntime.Selector action) : this(title, style, (s, e) => ObjC.Send(target, action.Name, s)) { }

		public virtual string Title { get; set; }
		public virtual UIImage Image { get; set; }
		public virtual UIBarButtonItemStyle Style { get; set; }
		public virtual UIView CustomView { get; set; }
		public virtual bool Enabled { get; set; } = true;
		public virtual UIColor TintColor { get; set; }
		public virtual nfloat Width { get; set; }
		public virtual nint Tag { get; set; }
		public event EventHandler Clicked;

		/// <summary>What a tap on the item does.</summary>
		internal void Tap()
		{
			if (!Enabled) return;
			if (Clicked != null) Clicked(this, EventArgs.Empty);
			else if (CustomView is UIControl c) c.SendActionForControlEvents(UIControlEvent.TouchUpInside);
		}
	}

	public class UINavigationController : UIViewController
	{
		readonly List<UIViewController> stack = new List<UIViewController>();
		UINavigationBar bar;

		public UINavigationController() { }
		public UINavigationController(IntPtr handle) : base(handle) { }
		public UINavigationController(UIViewController rootViewController) { stack.Add(rootViewController); SetChildren(stack); }
		public UINavigationController(string nibName, NSBundle bundle) : base(nibName, bundle) { }

		/// <summary>
		/// This stub gives the bar a fixed frame 320 points wide, while UIKit sizes the navigation
		/// bar to the navigation controller's view.
		/// </summary>
		public virtual UINavigationBar NavigationBar { get { return bar ?? (bar = new UINavigationBar(new CGRect(0, 20, 320, 44))); } }
		public virtual bool NavigationBarHidden { get; set; }
		public virtual void SetNavigationBarHidden(bool hidden, bool animated) { NavigationBarHidden = hidden; NavigationBar.Hidden = hidden; }
		public virtual bool ToolbarHidden { get; set; } = true;
		public virtual void SetToolbarHidden(bool hidden, bool animated) { ToolbarHidden = hidden; }
		public virtual UIViewController TopViewController { get { return stack.LastOrDefault(); } }
		public virtual UIViewController VisibleViewController { get { return PresentedViewController ?? TopViewController; } }
		public virtual UIViewController[] ViewControllers
		{
			get { return stack.ToArray(); }
			set { SetViewControllers(value, false); }
		}
		public virtual void SetViewControllers(UIViewController[] controllers, bool animated)
		{
			var oldTop = TopViewController;
			stack.Clear();
			stack.AddRange(controllers ?? new UIViewController[0]);
			SetChildren(stack);
			if (appeared && TopViewController != oldTop) { oldTop?.Disappear(animated); Show(TopViewController, animated); }
			else foreach (var c in stack) if (c != TopViewController) c.Disappear(animated);
		}

		void Show(UIViewController vc, bool animated)
		{
			if (vc == null) return;
			View.AddSubview(vc.View);
			vc.Appear(animated);
		}

		internal override void Appear(bool animated)
		{
			var was = appeared;
			base.Appear(animated);
			if (!was) Show(TopViewController, animated);
		}
		internal override void Disappear(bool animated)
		{
			if (appeared) TopViewController?.Disappear(animated);
			base.Disappear(animated);
		}

		/// <summary>
		/// This stub has no check for a controller already on the stack, so the same instance can
		/// be pushed twice, while UIKit throws when the same instance is pushed more than once.
		/// </summary>
		public virtual void PushViewController(UIViewController viewController, bool animated)
		{
			if (viewController == null) throw new ArgumentNullException(nameof(viewController));
			PhoneLog.Print("[push] " + viewController.GetType().Name);
			var old = TopViewController;
			stack.Add(viewController);
			AddChildViewController(viewController);
			old?.Disappear(animated);
			Show(viewController, animated);
			viewController.DidMoveToParentViewController(this);
		}

		public virtual UIViewController PopViewController(bool animated)
		{
			if (stack.Count < 2) return null;
			var top = stack[stack.Count - 1];
			PhoneLog.Print("[pop] " + top.GetType().Name);
			stack.RemoveAt(stack.Count - 1);
			top.Disappear(animated);
			if (top.IsViewLoaded) top.View.RemoveFromSuperview();
			top.RemoveFromParentViewController();
			Show(TopViewController, animated);
			return top;
		}
		/// <summary>
		/// In this stub, a controller that is not on the stack makes this pop all the way to the
		/// root, while UIKit throws in that case.
		/// </summary>
		public virtual UIViewController[] PopToViewController(UIViewController viewController, bool animated)
		{
			var popped = new List<UIViewController>();
			while (stack.Count > 1 && TopViewController != viewController) popped.Add(PopViewController(animated));
			return popped.ToArray();
		}
		public virtual UIViewController[] PopToRootViewController(bool animated) { return PopToViewController(stack.FirstOrDefault(), animated); }
	}

	public class UITabBarController : UIViewController
	{
		UIViewController[] controllers = new UIViewController[0];
		nint selected;
		public UITabBarController() { }
		public UITabBarController(IntPtr handle) : base(handle) { }

		public virtual UIViewController[] ViewControllers
		{
			get { return controllers; }
			set { controllers = value ?? new UIViewController[0]; SetChildren(controllers); }
		}
		public virtual void SetViewControllers(UIViewController[] viewControllers, bool animated) { ViewControllers = viewControllers; }
		public virtual nint SelectedIndex
		{
			get { return selected; }
			set
			{
				if (value == selected) return;
				if (appeared) SelectedViewController?.Disappear(false);
				selected = value;
				if (appeared && SelectedViewController != null) { View.AddSubview(SelectedViewController.View); SelectedViewController.Appear(false); }
			}
		}
		public virtual UIViewController SelectedViewController
		{
			get { return selected >= 0 && selected < controllers.Length ? controllers[selected] : null; }
			set { SelectedIndex = Array.IndexOf(controllers, value); }
		}
		internal override void Appear(bool animated)
		{
			var was = appeared;
			base.Appear(animated);
			if (!was && SelectedViewController != null) { View.AddSubview(SelectedViewController.View); SelectedViewController.Appear(animated); }
		}
		internal override void Disappear(bool animated)
		{
			if (appeared) SelectedViewController?.Disappear(animated);
			base.Disappear(animated);
		}
	}

	public class UIStoryboard : NSObject
	{
		internal static readonly UIStoryboard Main = new UIStoryboard();
		/// <summary>
		/// This stub ignores the name and bundle and returns the shared Main storyboard, while
		/// UIKit loads the named storyboard and throws when it does not exist.
		/// </summary>
		public static UIStoryboard FromName(string name, NSBundle storyboardBundleOrNil) { return Main; }
		/// <summary>A new controller of the class registered (or named) as the identifier.</summary>
		public virtual UIViewController InstantiateViewController(string identifier)
		{
			// In this stub, an identifier with no matching class gives null, while UIKit throws.
			var t = ObjC.FindType(identifier, typeof(UIViewController));
			return t == null ? null : (UIViewController)ObjC.Create(t);
		}
		/// <summary>
		/// This stub always returns null, while UIKit returns the storyboard's initial controller
		/// and gives null only when none is set.
		/// </summary>
		public virtual UIViewController InstantiateInitialViewController() { return null; }
	}

	public class UIImagePickerControllerDelegate : NSObject
	{
		[Export("imagePickerController:didFinishPickingMediaWithInfo:")] public virtual void FinishedPickingMedia(UIImagePickerController picker, NSDictionary info) { }
		[Export("imagePickerControllerDidCancel:")] public virtual void Canceled(UIImagePickerController picker) { }
	}

	public class UIImagePickerController : UINavigationController
	{
		public UIImagePickerController() { }
		public UIImagePickerController(IntPtr handle) : base(handle) { }

		public virtual UIImagePickerControllerSourceType SourceType { get; set; }
		public virtual string[] MediaTypes { get; set; } = { "public.image" };
		public virtual bool AllowsEditing { get; set; }
		public virtual NSObject WeakDelegate { get; set; }
		public new UIImagePickerControllerDelegate Delegate { get { return WeakDelegate as UIImagePickerControllerDelegate; } set { WeakDelegate = value; } }
		public event EventHandler<UIImagePickerMediaPickedEventArgs> FinishedPickingMedia;
		public event EventHandler<UIImagePickerImagePickedEventArgs> FinishedPickingImage;
		public event EventHandler Canceled;

		/// <summary>
		/// This stub always lists images only, while UIKit can also list movie types for the photo
		/// library and the camera.
		/// </summary>
		public static string[] AvailableMediaTypes(UIImagePickerControllerSourceType sourceType) { return new[] { "public.image" }; }
		/// <summary>
		/// This stub reports the camera as unavailable on every device, while UIKit reports it
		/// available on a device that has one.
		/// </summary>
		public static bool IsSourceTypeAvailable(UIImagePickerControllerSourceType sourceType) { return sourceType != UIImagePickerControllerSourceType.Camera; }

		public static readonly NSString OriginalImage = new NSString("UIImagePickerControllerOriginalImage");
		public static readonly NSString EditedImage = new NSString("UIImagePickerControllerEditedImage");
		public static readonly NSString MediaType = new NSString("UIImagePickerControllerMediaType");

		/// <summary>What choosing a photo does: the events when handled, else the delegate's exported method.</summary>
		internal void Pick(UIImage image)
		{
			var info = new NSMutableDictionary();
			info[OriginalImage] = image;
			if (AllowsEditing) info[EditedImage] = image;
			info[MediaType] = new NSString("public.image");
			if (FinishedPickingMedia != null || FinishedPickingImage != null)
			{
				FinishedPickingMedia?.Invoke(this, new UIImagePickerMediaPickedEventArgs(info, image));
				FinishedPickingImage?.Invoke(this, new UIImagePickerImagePickedEventArgs(image, info));
				return;
			}
			if (WeakDelegate == null) return;
			if (!ObjC.TrySend(WeakDelegate, "imagePickerController:didFinishPickingMediaWithInfo:", this, info))
				ObjC.TrySend(WeakDelegate, "imagePickerController:didFinishPickingImage:editingInfo:", this, image, info);
		}
		internal void Cancel()
		{
			if (Canceled != null) Canceled(this, EventArgs.Empty);
			else if (WeakDelegate == null || !ObjC.TrySend(WeakDelegate, "imagePickerControllerDidCancel:", this)) DismissViewController(true, null);
		}
	}
}
