// Stand-in for CoreFoundation's DispatchQueue and CFRunLoop: the main queue is Foundation.MainLoop.
using System;
using System.Threading.Tasks;
using Foundation;

namespace CoreFoundation
{
	public class DispatchQueue
	{
		readonly bool main;
		DispatchQueue(string label, bool main) { Label = label; this.main = main; }

		public string Label { get; }
		public static DispatchQueue MainQueue { get; } = new DispatchQueue("com.apple.main-thread", true);

		public void DispatchAsync(Action action)
		{
			if (main) MainLoop.Post(action); else Task.Run(action);
		}
	}

	public class CFRunLoop
	{
		public static CFRunLoop Main { get; } = new CFRunLoop();
		/// <summary>
		/// Current always returns Main in this stub, unlike CoreFoundation, where each thread has
		/// its own run loop.
		/// </summary>
		public static CFRunLoop Current { get { return Main; } }
		public static readonly NSString ModeDefault = new NSString("kCFRunLoopDefaultMode");
		public static readonly NSString ModeCommon = new NSString("kCFRunLoopCommonModes");
	}
}
