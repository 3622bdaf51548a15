// Stand-in for the iOS main run loop: one loop runs posted actions, awaited continuations and timers.
// Timers run on a clock of the loop's own, which jumps to the next timer while nothing else is
// waiting, so a 60-second countdown passes in moments when the phone is told to wait.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Foundation
{
	public static class MainLoop
	{
		class Timer { public DateTime Due; public Action Fire; }

		static readonly object gate = new object();
		static readonly Queue<Action> queue = new Queue<Action>();
		static readonly List<Timer> timers = new List<Timer>();
		static readonly AutoResetEvent posted = new AutoResetEvent(false);
		static TimeSpan offset = TimeSpan.Zero;
		static Thread thread;

		public static readonly SynchronizationContext Context = new LoopContext();

		// HTTP requests under way anywhere in the process: the clock does not jump while one runs.
		static int requests;

		static MainLoop()
		{
			DiagnosticListener.AllListeners.Subscribe(new Observer<DiagnosticListener>(listener =>
			{
				if (listener.Name == "HttpHandlerDiagnosticListener")
					listener.Subscribe(new Observer<KeyValuePair<string, object>>(e =>
					{
						if (e.Key.EndsWith("HttpRequestOut.Start")) Interlocked.Increment(ref requests);
						else if (e.Key.EndsWith("HttpRequestOut.Stop")) Interlocked.Decrement(ref requests);
					}));
			}));
		}

		class Observer<T> : IObserver<T>
		{
			readonly Action<T> next;
			public Observer(Action<T> next) { this.next = next; }
			public void OnNext(T value) { next(value); }
			public void OnError(Exception error) { }
			public void OnCompleted() { }
		}

		/// <summary>The clock the timers run on.</summary>
		public static DateTime Now { get { return DateTime.Now + offset; } }

		/// <summary>Makes the calling thread the main thread.</summary>
		public static void Attach()
		{
			thread = Thread.CurrentThread;
			SynchronizationContext.SetSynchronizationContext(Context);
		}

		public static bool IsMainThread { get { return thread == null || Thread.CurrentThread == thread; } }

		public static void Post(Action action)
		{
			lock (gate) queue.Enqueue(action);
			posted.Set();
		}

		/// <summary>Runs the action now when on the main thread, else queues it.</summary>
		public static void Invoke(Action action)
		{
			if (IsMainThread) action(); else Post(action);
		}

		/// <summary>Calls fire after delay on the loop's clock; fire returns the next delay or null to stop.</summary>
		public static object Schedule(TimeSpan delay, Func<TimeSpan?> fire)
		{
			var t = new Timer { Due = Now + delay };
			t.Fire = () =>
			{
				var next = fire();
				if (next.HasValue) { t.Due = Now + next.Value; lock (gate) timers.Add(t); }
			};
			lock (gate) timers.Add(t);
			return t;
		}

		public static void Cancel(object timer)
		{
			lock (gate) timers.Remove(timer as Timer);
		}

		/// <summary>Runs the loop for the given milliseconds of the loop's clock.</summary>
		public static void Run(int milliseconds)
		{
			var end = Now.AddMilliseconds(milliseconds);
			var idleSince = DateTime.Now;
			while (true)
			{
				if (RunPending()) { idleSince = DateTime.Now; continue; }
				Timer due = null;
				lock (gate)
				{
					foreach (var t in timers)
						if (t.Due <= Now && (due == null || t.Due < due.Due)) due = t;
					if (due != null) timers.Remove(due);
				}
				if (due != null) { due.Fire(); idleSince = DateTime.Now; continue; }
				if (Now >= end) break;
				if (posted.WaitOne(10)) continue;
				// Nothing came for a while and no request is under way: let the clock jump to the next
				// timer due before the end; without one, real time runs on (awaited delays need it).
				if ((DateTime.Now - idleSince).TotalMilliseconds < 50 || Volatile.Read(ref requests) > 0) continue;
				DateTime next = end;
				lock (gate) foreach (var t in timers) if (t.Due < next) next = t.Due;
				if (next < end && next > Now) offset += next - Now;
			}
		}

		/// <summary>Runs what is queued now; true when anything ran.</summary>
		public static bool RunPending()
		{
			bool any = false;
			while (true)
			{
				Action a;
				lock (gate) { if (queue.Count == 0) break; a = queue.Dequeue(); }
				any = true;
				try { a(); }
				catch (Exception e) { PhoneLog.Print("[exception] " + e.GetType().FullName + ": " + e.Message); }
			}
			return any;
		}

		class LoopContext : SynchronizationContext
		{
			public override void Post(SendOrPostCallback d, object state) { MainLoop.Post(() => d(state)); }
			public override void Send(SendOrPostCallback d, object state) { MainLoop.Invoke(() => d(state)); }
			public override SynchronizationContext CreateCopy() { return this; }
		}
	}
}
