// Stand-in for Xamarin.Forms' geometry, colour and animation helpers. With nothing drawn, an animation
// sets its end value at once and completes (the returned task says it was not cancelled).
using System;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
	public struct Rectangle
	{
		public Rectangle(double x, double y, double width, double height)
		{
			X = x;
			Y = y;
			Width = width;
			Height = height;
		}

		public double X { get; set; }
		public double Y { get; set; }
		public double Width { get; set; }
		public double Height { get; set; }
	}

	public struct Color
	{
		public Color(double r, double g, double b, double a)
		{
			R = r;
			G = g;
			B = b;
			A = a;
		}

		public Color(double r, double g, double b) : this(r, g, b, 1) { }

		public static Color Default { get; } = new Color(-1, -1, -1, -1);
		public static Color Transparent { get; } = new Color(1, 1, 1, 0);

		public double R { get; }
		public double G { get; }
		public double B { get; }
		public double A { get; }

		public static Color FromRgba(int r, int g, int b, int a) => new Color(r / 255.0, g / 255.0, b / 255.0, a / 255.0);
		public static Color FromRgb(int r, int g, int b) => FromRgba(r, g, b, 255);
	}

	public class Easing
	{
		/// <summary>
		/// Xamarin.Forms exposes the curve through Ease(double); this stub keeps the function but
		/// offers no way to evaluate it.
		/// </summary>
		readonly Func<double, double> _easingFunc;

		public Easing(Func<double, double> easingFunc) { _easingFunc = easingFunc; }

		public static readonly Easing SinIn = new Easing(x => 1 - Math.Cos(x * Math.PI / 2));
		public static readonly Easing SinOut = new Easing(x => Math.Sin(x * Math.PI / 2));
		public static readonly Easing CubicIn = new Easing(x => x * x * x);
		public static readonly Easing CubicOut = new Easing(x => Math.Pow(x - 1, 3) + 1);
	}

	public static class ViewExtensions
	{
		public static Task<bool> FadeTo(this VisualElement view, double opacity, uint length = 250, Easing easing = null)
		{
			view.Opacity = opacity;
			return Task.FromResult(false);
		}

		public static Task<bool> LayoutTo(this VisualElement view, Rectangle bounds, uint length = 250, Easing easing = null)
		{
			view.Layout(bounds);
			return Task.FromResult(false);
		}
	}
}
