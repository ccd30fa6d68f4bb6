// Stand-in for the Android device the app runs on (Mono.Android has no such class): the fixed values of the one
// stand-in device that Build, PackageManager, Resources and the display report, and the folder that holds the
// device's storage (EVROTRO_DATA_PATH, else ~/.evrotro).
using System;
using System.IO;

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
			get
			{
				var path = System.Environment.GetEnvironmentVariable("EVROTRO_DATA_PATH");
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), ".evrotro");
				}
				return path;
			}
		}
	}
}
