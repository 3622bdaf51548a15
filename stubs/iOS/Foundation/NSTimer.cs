// Stand-in for Foundation.NSTimer and NSRunLoop: timers run on the main loop's clock (Foundation.MainLoop).
using System;

namespace Foundation
{
	public class NSTimer : NSObject
	{
		readonly Action<NSTimer> action;
		readonly bool repeats;
		object token;
		bool valid = true;

		NSTimer(TimeSpan interval, bool repeats, Action<NSTimer> action)
		{
			// The phone treats an interval under 0.1 ms as 0.1 ms.
			TimeInterval = Math.Max(interval.TotalSeconds, 0.0001);
			this.repeats = repeats;
			this.action = action;
		}

		public double TimeInterval { get; }
		public bool IsValid { get { return valid; } }

		public static NSTimer CreateScheduledTimer(TimeSpan when, Action<NSTimer> action) { return new NSTimer(when, false, action).Start(); }
		public static NSTimer CreateScheduledTimer(double seconds, Action<NSTimer> action) { return CreateScheduledTimer(TimeSpan.FromSeconds(seconds), action); }
		public static NSTimer CreateRepeatingScheduledTimer(TimeSpan when, Action<NSTimer> action) { return new NSTimer(when, true, action).Start(); }
		public static NSTimer CreateRepeatingScheduledTimer(double seconds, Action<NSTimer> action) { return CreateRepeatingScheduledTimer(TimeSpan.FromSeconds(seconds), action); }

		/// <summary>Not yet scheduled: NSRunLoop.AddTimer starts it.</summary>
		public static NSTimer CreateTimer(TimeSpan when, Action<NSTimer> action) { return new NSTimer(when, false, action); }
		public static NSTimer CreateTimer(double seconds, Action<NSTimer> action) { return CreateTimer(TimeSpan.FromSeconds(seconds), action); }

		internal NSTimer Start()
		{
			if (token != null || !valid) return this;
			var interval = TimeSpan.FromSeconds(TimeInterval);
			token = MainLoop.Schedule(interval, () =>
			{
				if (!valid) return null;
				if (!repeats) valid = false;
				action?.Invoke(this);
				return valid && repeats ? interval : (TimeSpan?)null;
			});
			return this;
		}

		/// <summary>Runs the action now; a one-shot timer is then invalid.</summary>
		public void Fire()
		{
			if (!valid) return;
			if (!repeats) Invalidate();
			action?.Invoke(this);
		}

		public void Invalidate()
		{
			valid = false;
			if (token != null) MainLoop.Cancel(token);
		}
	}

	public enum NSRunLoopMode { Default, Common, ConnectionReply, ModalPanel, EventTracking, UITracking, Other = 1000 }

	public class NSRunLoop : NSObject
	{
		static readonly NSRunLoop main = new NSRunLoop();
		public static NSRunLoop Main { get { return main; } }
		public static NSRunLoop Current { get { return main; } }

		/// <summary>Starts a timer made by CreateTimer; a scheduled timer is on the main loop already.</summary>
		public void AddTimer(NSTimer timer, NSRunLoopMode forMode) { timer.Start(); }
		public void AddTimer(NSTimer timer, NSString forMode) { timer.Start(); }
	}
}
