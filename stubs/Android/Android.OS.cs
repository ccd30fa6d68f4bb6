// Stand-in for Mono.Android's Android.OS: Build (the stand-in device's fixed values), Bundle, and Environment whose
// public folders lie in the folder "storage" under the data path.
using System.IO;

namespace Android.OS
{
	public static class Build
	{
		public static string Manufacturer
		{
			get { return StandInDevice.Manufacturer; }
		}

		public static string Model
		{
			get { return StandInDevice.Model; }
		}

		public static class VERSION
		{
			public static string Sdk
			{
				get { return StandInDevice.Sdk; }
			}

			public static string Release
			{
				get { return StandInDevice.Release; }
			}
		}
	}

	public class Bundle
	{
	}

	public static class Environment
	{
		public const string DirectoryDownloads = "Download";

		public static Java.IO.File GetExternalStoragePublicDirectory(string type)
		{
			var path = Path.Combine(StandInDevice.DataPath, "storage", type);
			Directory.CreateDirectory(path);
			return new Java.IO.File(path);
		}
	}
}
