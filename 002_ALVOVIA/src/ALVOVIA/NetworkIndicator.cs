/*
 * Reference-counts ongoing network work so the status-bar activity indicator shows while any of it
 * runs. Callers pair every EnterActivity with one LeaveActivity, and a count at or below zero
 * hides the indicator.
 */
using System.Threading;
using System.Threading.Tasks;
using UIKit;

namespace ALVOVIA
{
    public static class NetworkIndicator
    {
        static int _counter = 0;

        public static void EnterActivity()
        {
            Interlocked.Increment(ref _counter);
            RefreshIndicator();
        }

        public static void LeaveActivity()
        {
            Interlocked.Decrement(ref _counter);
            RefreshIndicator();
        }

		public static void AttachToTask(Task task)
		{
			EnterActivity();
			// The continuation runs however the task ends, whether it succeeds, faults or is
			// cancelled, so the count always drops.
			task.ContinueWith(t => LeaveActivity());
		}

        static void RefreshIndicator()
        {
            // Skipped when there is no shared application object, though the count still changes.
            if (UIApplication.SharedApplication != null)
            {
                // The status bar is UIKit's: it is set on the main thread, from the count at that time.
                UIApplication.SharedApplication.BeginInvokeOnMainThread(() =>
                    UIApplication.SharedApplication.NetworkActivityIndicatorVisible = _counter > 0);
            }
        }
    }
}
