// Stand-in for Mono.Android's Android.Content, Android.Content.PM and Android.Content.Res: Context with its system
// services and resources, the package manager, and the screen configuration of the stand-in device.
using Android.Content.Res;
using Android.Views;

namespace Android.Content
{
	public abstract class Context : Java.Lang.Object
	{
		public const string WindowService = "window";

		public Resources Resources { get; } = new Resources();

		public Java.Lang.Object GetSystemService(string name)
		{
			if (name == WindowService)
			{
				return new WindowManager();
			}
			return null;
		}
	}

	// In Mono.Android this enum is Android.Content.Res.ScreenLayout; it is here because its one caller
	// (002's AndroidAppSpecificParametersBase) names it with only Android.Content among its usings.
	public enum ScreenLayout
	{
		SizeSmall = 1,
		SizeNormal = 2,
		SizeMask = 15
	}
}

namespace Android.Content.PM
{
	public class PackageManager
	{
		private readonly Context _context;

		public PackageManager(Context context)
		{
			_context = context;
		}

		// The app's version is the version of the assembly that holds its activity.
		public PackageInfo GetPackageInfo(string packageName, int flags)
		{
			return new PackageInfo { PackageName = packageName, VersionName = _context.GetType().Assembly.GetName().Version.ToString(3) };
		}
	}

	public class PackageInfo
	{
		public string PackageName { get; set; }

		public string VersionName { get; set; }
	}
}

namespace Android.Content.Res
{
	public class Resources
	{
		public Configuration Configuration { get; } = new Configuration();
	}

	public class Configuration
	{
		// The stand-in device is a phone: normal screen size.
		public ScreenLayout ScreenLayout { get; } = ScreenLayout.SizeNormal;
	}
}
