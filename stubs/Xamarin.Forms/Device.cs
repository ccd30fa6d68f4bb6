// Stand-in for Xamarin.Forms' Device: there is one thread that plays the UI thread, so actions run at once;
// an opened URI is printed, since there is no browser; StartTimer calls back on a timer thread.
using System;

namespace Xamarin.Forms
{
	public static class Device
	{
		public static void BeginInvokeOnMainThread(Action action)
		{
			action();
		}

		// Calls callback every interval (on a timer thread) until it returns false.
		public static void StartTimer(TimeSpan interval, Func<bool> callback)
		{
			System.Threading.Timer timer = null;
			timer = new System.Threading.Timer(_ =>
			{
				if (!callback())
					timer.Dispose();
			}, null, interval, interval);
		}

		public static void OpenUri(Uri uri)
		{
			Console.WriteLine("[open uri] " + uri);
		}
	}
}
