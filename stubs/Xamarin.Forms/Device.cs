// Stand-in for Xamarin.Forms' Device: there is one thread that plays the UI thread, so actions run at once;
// an opened URI is printed, since there is no browser.
using System;

namespace Xamarin.Forms
{
	public static class Device
	{
		public static void BeginInvokeOnMainThread(Action action)
		{
			action();
		}

		public static void OpenUri(Uri uri)
		{
			Console.WriteLine("[open uri] " + uri);
		}
	}
}
