// Stand-in for Mono.Android's Java bindings: Java.Lang.Object, Java.IO.File (a path on this machine) and
// Java.Util.Locale (the device locale is the current UI culture).
using System;
using System.Globalization;
using System.IO;

namespace Java.Lang
{
	public class Object
	{
	}
}

namespace Java.IO
{
	public class File : Java.Lang.Object
	{
		public File(string path)
		{
			Path = path;
		}

		public File(File parent, string child)
		{
			Path = System.IO.Path.Combine(parent.Path, child);
		}

		public string Path { get; }

		public bool SetReadable(bool readable, bool ownerOnly)
		{
			if (!System.IO.File.Exists(Path))
			{
				return false;
			}
			if (OperatingSystem.IsWindows())
			{
				return true;
			}
			var bits = ownerOnly ? UnixFileMode.UserRead : UnixFileMode.UserRead | UnixFileMode.GroupRead | UnixFileMode.OtherRead;
			var mode = System.IO.File.GetUnixFileMode(Path);
			System.IO.File.SetUnixFileMode(Path, readable ? mode | bits : mode & ~bits);
			return true;
		}

		public override string ToString()
		{
			return Path;
		}
	}
}

namespace Java.Util
{
	public class Locale
	{
		private readonly string _name;

		private Locale(string name)
		{
			_name = name;
		}

		// Android writes a locale as language_COUNTRY ("en_US").
		public static Locale Default
		{
			get { return new Locale(CultureInfo.CurrentUICulture.Name.Replace("-", "_")); }
		}

		public override string ToString()
		{
			return _name;
		}
	}
}
