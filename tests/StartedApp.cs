using System;
using System.IO;
using System.Threading;
using Xamarin.Forms;
using Xunit;

// The app keeps its state in statics (Application.Current, the dependency injector), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvroTro.Tests
{
	/// <summary>
	/// The app started as the Android host starts it (MainActivity's lifecycle, a fresh data folder, no server reachable),
	/// with the console (where the app's dialogs write) captured.
	/// </summary>
	internal sealed class StartedApp : IDisposable
	{
		private readonly TextWriter _originalOut = System.Console.Out;
		private readonly StringWriter _console = new StringWriter();
		private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "evrotro-test-" + Guid.NewGuid().ToString("N"));
		private readonly global::Android.App.Activity _activity;

		public StartedApp()
		{
			Environment.SetEnvironmentVariable("EVROTRO_DATA_PATH", _dataPath);
			Environment.SetEnvironmentVariable("EVROTRO_API_URL", "http://127.0.0.1:9/V1/Api.svc/");
			System.Console.SetOut(TextWriter.Synchronized(_console));
			_activity = (global::Android.App.Activity)Activator.CreateInstance(
				Type.GetType("StandardApp.Android.V2.Droid.MainActivity, StandardApp.Android.V2.Android", true));
			_activity.PerformCreate(null);
			_activity.PerformStart();
			_activity.PerformResume();
		}

		public Page MainPage => Application.Current.MainPage;

		public string ConsoleOutput => _console.ToString();

		/// <summary>Waits until the condition holds (the app's commands run asynchronously).</summary>
		public static void WaitFor(Func<bool> condition)
		{
			var deadline = DateTime.UtcNow.AddSeconds(10);
			while (!condition() && DateTime.UtcNow < deadline)
				Thread.Sleep(20);
		}

		public void Dispose()
		{
			_activity.PerformPause();
			_activity.PerformStop();
			System.Console.SetOut(_originalOut);
			try { Directory.Delete(_dataPath, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
		}
	}
}
