// Stand-in for the Xamarin.Forms XAML contracts that own code implements or applies (converters, markup extensions,
// [ContentProperty], [XamlCompilation]). No XAML is loaded at run time.
using System;
using System.Globalization;

namespace Xamarin.Forms
{
	public interface IValueConverter
	{
		object Convert(object value, Type targetType, object parameter, CultureInfo culture);
		object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ContentPropertyAttribute : Attribute
	{
		public ContentPropertyAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; }
	}
}

namespace Xamarin.Forms.Xaml
{
	public interface IMarkupExtension
	{
		object ProvideValue(IServiceProvider serviceProvider);
	}

	public interface IMarkupExtension<out T> : IMarkupExtension
	{
		new T ProvideValue(IServiceProvider serviceProvider);
	}

	[Flags]
	public enum XamlCompilationOptions
	{
		Skip = 1 << 0,
		Compile = 1 << 1,
	}

	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class, Inherited = false)]
	public sealed class XamlCompilationAttribute : Attribute
	{
		public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions)
		{
			XamlCompilationOptions = xamlCompilationOptions;
		}

		public XamlCompilationOptions XamlCompilationOptions { get; set; }
	}
}
