// Stand-in for Xamarin.Forms.Platform.Android: Forms.Init/Forms.Context, FormsAppCompatActivity (hands the activity's
// lifecycle on to the Forms Application: first start = SendStart, stop = SendSleep, start after a stop = SendResume;
// the back button to its main page),
// PageRenderer and ResourceManager.
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;

namespace Xamarin.Forms
{
	public static class Forms
	{
		public static Context Context { get; private set; }

		public static void Init(Context activity, Bundle bundle)
		{
			Context = activity;
		}
	}
}

namespace Xamarin.Forms.Platform.Android
{
	public class FormsAppCompatActivity : global::Android.App.Activity
	{
		private Application _application;
		private bool _started;
		private bool _stopped;

		protected void LoadApplication(Application application)
		{
			_application = application;
		}

		protected override void OnStart()
		{
			base.OnStart();
			if (!_started)
			{
				_started = true;
				_application?.SendStart();
			}
			else if (_stopped)
			{
				_stopped = false;
				_application?.SendResume();
			}
		}

		protected override void OnStop()
		{
			base.OnStop();
			_stopped = true;
			_application?.SendSleep();
		}

		// As on Android: the back button goes to the main page first (a navigation page pops); unhandled, to the activity.
		public override void OnBackPressed()
		{
			if (_application?.MainPage?.SendBackButtonPressed() ?? false)
				return;
			base.OnBackPressed();
		}
	}

	public class PageRenderer : global::Android.Views.View
	{
		public PageRenderer(Context context) : base(context)
		{
		}
	}

	public static class ResourceManager
	{
		public static Drawable GetDrawable(this Resources resource, string name)
		{
			return new Drawable(name);
		}
	}
}
