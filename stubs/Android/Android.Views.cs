// Stand-in for Mono.Android's Android.Views: View (base of the Forms renderers), the window manager and the display
// of the stand-in device (portrait, not rotated).
using Android.Content;
using Android.Content.Res;

namespace Android.Views
{
	public class View : Java.Lang.Object
	{
		public View(Context context)
		{
			Context = context;
		}

		public Context Context { get; }

		public Resources Resources
		{
			get { return Context.Resources; }
		}

		protected virtual void OnLayout(bool changed, int l, int t, int r, int b)
		{
		}
	}

	public interface IWindowManager
	{
		Display DefaultDisplay { get; }
	}

	internal class WindowManager : Java.Lang.Object, IWindowManager
	{
		public Display DefaultDisplay { get; } = new Display();
	}

	public class Display
	{
		/// <summary>
		/// Always Rotation0 here; Android reports the screen's current rotation.
		/// </summary>
		public SurfaceOrientation Rotation
		{
			get { return SurfaceOrientation.Rotation0; }
		}
	}

	public enum SurfaceOrientation
	{
		Rotation0 = 0,
		Rotation90 = 1,
		Rotation180 = 2,
		Rotation270 = 3
	}
}
