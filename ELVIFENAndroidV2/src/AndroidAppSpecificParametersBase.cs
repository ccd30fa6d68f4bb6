/*
 * Provides Android app and device facts to subclasses, which supply the app kind and OS kind:
 * package ID, version, phone or tablet, device name, OS release, screen orientation, a user-agent
 * string and a fixed server address. Constructing any instance runs a setup step at most once per
 * process, guarded by a static flag. Version and tablet detection read the current Xamarin.Forms
 * context as an Activity, so Forms must be initialized with an activity before those properties
 * are read. UserAgent joins most of the other values into one string.
 */
using Android.Runtime;
using CommonAppBaseNetStandard.UI;
using System;
using System.Net;
using System.Net.Security;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Xamarin.Forms;

namespace SharedLibrary.Android
{
    public abstract class AndroidAppSpecificParametersBase
    {
        /// <summary>
        /// Static, so the setup is shared by every subclass instance and skipped after the first
        /// constructor call in the process.
        /// </summary>
        private static bool _initialized = false;

        public abstract string AppKind { get; }

        public abstract OsKinds OSKind { get; }

        public AndroidAppSpecificParametersBase()
        {
            InitializeAndroidSpecificStuff();
        }

        public string AppID  { get { return Xamarin.Essentials.AppInfo.PackageName; } }

        private static void InitializeAndroidSpecificStuff()
        {
            if (!_initialized)
            {
                // Build.VERSION.Sdk is the API level as a string, so it is parsed to an int. Only
                // devices below level 21 get the replacement callback.
                if (Int32.Parse(global::Android.OS.Build.VERSION.Sdk) < 21)
                {
                    // The callback is process-wide for ServicePointManager-based HTTP and accepts
                    // a server certificate only when SslPolicyErrors reports no error.
                    ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) =>
                    {
                        return sslPolicyErrors == SslPolicyErrors.None;
                    };
                }
                _initialized = true;
            }
        }

        public virtual string UserAgent
        {
            get
            {
                // Placeholders are filled out of order: AppKind, VersionName, OSKind, OSRelease,
                // DeviceType, then the device name in parentheses. An example result is "EvroTro
                // <AppKind> 2.1 on <OSKind> 9 Phone (Xyz P5)".
                return String.Format("EvroTro {5} {0} on {2} {3} {1} ({4})", VersionName, DeviceType, OSKind, OSRelease, GetDeviceName(), AppKind);
            }
        }

        public string VersionName
        {
            get
            {
                // Reads the installed package's versionName through the activity's PackageManager.
                // It throws if MainActivity is null.
                return MainActivity.PackageManager.GetPackageInfo(MainActivity.PackageName, 0).VersionName;
            }
        }

        public string DeviceType
        {
            get { return IsTablet() ? "Tab" : "Phone"; }
        }

        public string DeviceName
        {
            get { return GetDeviceName(); }
        }

        public string OSRelease
        {
            get { return global::Android.OS.Build.VERSION.Release; }
        }

        public DeviceOrientations Orientation
        {
            get
            {
                var windowService = global::Android.App.Application.Context.GetSystemService(Context.WindowService);
                var windowManager = windowService.JavaCast<IWindowManager>();
                // Rotation is measured from the display's natural orientation, so 0 and 180
                // degrees count as portrait and 90 and 270 degrees as landscape.
                var rotation = windowManager.DefaultDisplay.Rotation;

                switch (rotation)
                {
                    case SurfaceOrientation.Rotation0:
                    case SurfaceOrientation.Rotation180:
                        return DeviceOrientations.Portrait;
                    default:
                        return DeviceOrientations.Landscape;
                }
            }
        }

        protected Activity MainActivity
        {
            get { return Forms.Context as Activity; }
        }

        /// <summary>
        /// If the model already starts with the manufacturer, only the model is used. For example,
        /// "xyz" with "xyz P5" gives "Xyz P5", and "xyz" with "P5" also gives "Xyz P5".
        /// </summary>
        private String GetDeviceName()
        {
            var manufacturer = global::Android.OS.Build.Manufacturer;
            var model = global::Android.OS.Build.Model;
            if (model.StartsWith(manufacturer))
            {
                return Capitalize(model);
            }

            return Capitalize(manufacturer) + " " + model;
        }

        private String Capitalize(String s)
        {
            // Strings shorter than two characters come back empty, so a one-letter manufacturer
            // such as "x" with model "P5" yields " P5".
            if (s == null || s.Length < 2)
            {
                return "";
            }

            return s.Substring(0, 1).ToUpper() + s.Substring(1);
        }

        private bool IsTablet()
        {
            var activity = MainActivity;
            // Masks the screen-layout bits down to the size class. Any class other than normal or
            // small, such as large, xlarge or undefined, counts as a tablet.
            bool isNormal = ((int)activity.Resources.Configuration.ScreenLayout & (int)ScreenLayout.SizeMask) == (int)ScreenLayout.SizeNormal;
            bool isSmall = ((int)activity.Resources.Configuration.ScreenLayout & (int)ScreenLayout.SizeMask) == (int)ScreenLayout.SizeSmall;
            return !(isNormal || isSmall);
        }

        public string WebServerUrl
        {
            get
            {
                return "https://dynamic.timeservice.example";
            }
        }
    }
}
