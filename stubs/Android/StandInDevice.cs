// Stand-in for the Android device the app runs on (Mono.Android has no such class): the fixed values of the one
// stand-in device that Build, PackageManager, Resources and the display report, and the folder that holds the
// device's storage (the PCLStorage stand-in's data folder).
namespace Android
{
	internal static class StandInDevice
	{
		public const string Manufacturer = "EvroTro";
		public const string Model = "AndroidHost";
		public const string Sdk = "33";
		public const string Release = "13";

		public static string DataPath
		{
			get { return PCLStorage.FileSystem.Current.LocalStorage.Path; }
		}
	}
}
