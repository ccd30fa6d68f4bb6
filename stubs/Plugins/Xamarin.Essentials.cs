// Stand-in for the Xamarin.Essentials package: AppInfo.PackageName as 002's AndroidAppSpecificParametersBase reads it.
namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        // The stand-in device's value: the app head's package name, which Xamarin derives from MainActivity's
        // namespace (StandardApp.Android.V2.Droid), as the Android stand-in's Activity.PackageName reports it.
        public const string PackageName = "standardapp.android.v2.droid";
    }
}
