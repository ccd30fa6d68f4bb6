// Stand-in for Android launching the app: a console program that creates the app's MainActivity and runs its
// lifecycle as Android does (OnCreate, OnStart, OnResume), prints each page as it is shown (type and title; the
// dialogs print themselves on the console and read their answers from standard input), and, on end of standard input
// (once the app's dialogs have read every line) or Ctrl+C, runs OnPause and OnStop and exits. As Android does, it
// finds the launcher activity by its class name.
using System;
using System.Threading;
using Xamarin.Forms;

namespace AndroidHost
{
	internal static class Program
	{
		private static int Main()
		{
			var input = new HostInput(Console.In);
			Console.SetIn(input);
			var interrupted = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, args) =>
			{
				args.Cancel = true;
				interrupted.Set();
			};
			Page.AnyPageAppeared += (sender, args) =>
				Console.WriteLine("[page] " + sender.GetType().FullName + " \"" + ((Page)sender).Title + "\"");

			var activity = (global::Android.App.Activity)Activator.CreateInstance(
				Type.GetType("StandardApp.Android.V2.Droid.MainActivity, StandardApp.Android.V2.Android", true));
			activity.PerformCreate(null);
			activity.PerformStart();
			activity.PerformResume();

			WaitHandle.WaitAny(new[] { input.Ended, interrupted });

			activity.PerformPause();
			activity.PerformStop();
			return 0;
		}
	}
}
