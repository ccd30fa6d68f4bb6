// Stand-in for Mono.Android's Android.App: Activity (the lifecycle MainActivity uses, driven by the host through the
// public Perform* methods, the back button, and RunOnUiThread), its ActionBar, and Application.Context.
using System;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;

namespace Android.App
{
	public class Activity : Context
	{
		private SynchronizationContext _uiThread;

		// The console has no action bar.
		public ActionBar ActionBar { get; }

		public PackageManager PackageManager
		{
			get { return new PackageManager(this); }
		}

		public string PackageName
		{
			get { return GetType().Namespace.ToLowerInvariant(); }
		}

		// Actions go to the thread that created the activity when it has a dispatcher; a console host has none, so
		// they run at once on the caller's thread.
		public void RunOnUiThread(Action action)
		{
			if (_uiThread != null)
			{
				_uiThread.Post(state => action(), null);
			}
			else
			{
				action();
			}
		}

		protected virtual void OnCreate(Bundle savedInstanceState)
		{
		}

		protected virtual void OnStart()
		{
		}

		protected virtual void OnResume()
		{
		}

		protected virtual void OnPause()
		{
		}

		protected virtual void OnStop()
		{
		}

		// The back button, played by a host or test. Android then finishes the activity; here nothing is finished.
		public virtual void OnBackPressed()
		{
		}

		public void PerformCreate(Bundle savedInstanceState)
		{
			_uiThread = SynchronizationContext.Current;
			OnCreate(savedInstanceState);
		}

		public void PerformStart()
		{
			OnStart();
		}

		public void PerformResume()
		{
			OnResume();
		}

		public void PerformPause()
		{
			OnPause();
		}

		public void PerformStop()
		{
			OnStop();
		}
	}

	public class ActionBar
	{
		public void SetBackgroundDrawable(Drawable drawable)
		{
		}
	}

	public class Application : Context
	{
		public static Context Context { get; } = new Application();
	}
}
