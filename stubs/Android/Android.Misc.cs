// Stand-in for the rest of Mono.Android that 002/003 name: Android.Runtime (ResourceIdManager, JavaCast),
// Android.Net.Uri, Android.Graphics.Drawables.Drawable, and the namespaces Android.Provider and Android.Widget,
// which 002's FileSharingService imports without using anything from them.
namespace Android.Runtime
{
	public static class ResourceIdManager
	{
		// The app's resource ids come from aapt; the stand-in has no resources, so there is nothing to update.
		public static void UpdateIdValues()
		{
		}
	}

	public static class Extensions
	{
		public static TResult JavaCast<TResult>(this Java.Lang.Object instance) where TResult : class
		{
			// A plain C# cast, whereas Mono.Android's JavaCast checks the type on the Java side.
			return (TResult)(object)instance;
		}
	}
}

namespace Android.Net
{
	public class Uri
	{
		private readonly string _uri;

		private Uri(string uri)
		{
			_uri = uri;
		}

		public static Uri FromFile(Java.IO.File file)
		{
			return new Uri("file://" + file.Path);
		}

		public override string ToString()
		{
			return _uri;
		}
	}
}

namespace Android.Graphics.Drawables
{
	// Nothing is drawn here: a drawable only keeps the name of the resource it was made from.
	public class Drawable
	{
		public Drawable(string name)
		{
			Name = name;
		}

		public string Name { get; }
	}
}

namespace Android.Provider
{
	internal static class NamespaceImportedBy002
	{
	}
}

namespace Android.Widget
{
	internal static class NamespaceImportedBy002
	{
	}
}
