// Stand-in for Xamarin.Forms' element hierarchy (Element, NavigableElement, VisualElement, View, Layout, ContentView):
// elements keep their properties and their parent; nothing is measured or drawn. Layout sizes only change
// through LayoutTo or Layout(Rectangle).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Xamarin.Forms
{
	public abstract class Element : BindableObject
	{
		Element _parent;
		bool _inheriting, _ownContext;

		public Element Parent
		{
			get { return _parent; }
			set
			{
				_parent = value;
				if (value != null && value.BindingContext != null)
					SetInheritedBindingContext(value.BindingContext);
			}
		}

		// The parent hands its context down to children that have none set of their own (XF: inherited binding context).
		void SetInheritedBindingContext(object value)
		{
			if (_ownContext)
				return;
			_inheriting = true;
			BindingContext = value;
			_inheriting = false;
		}

		protected virtual IEnumerable<Element> ChildElements { get { yield break; } }

		protected override void OnBindingContextChanged()
		{
			if (!_inheriting)
				_ownContext = true;
			base.OnBindingContextChanged();
			foreach (var child in ChildElements)
				if (child != null)
					child.SetInheritedBindingContext(BindingContext);
		}
	}

	public abstract class NavigableElement : Element
	{
		public INavigation Navigation { get; }

		protected NavigableElement()
		{
			Navigation = new NavigationProxy(this);
		}
	}

	public class FocusEventArgs : EventArgs
	{
		public FocusEventArgs(VisualElement visualElement, bool isFocused)
		{
			VisualElement = visualElement;
			IsFocused = isFocused;
		}

		public VisualElement VisualElement { get; }
		public bool IsFocused { get; }
	}

	public class VisualElement : NavigableElement
	{
		public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create("IsVisible", typeof(bool), typeof(VisualElement), true);
		public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create("IsEnabled", typeof(bool), typeof(VisualElement), true);
		public static readonly BindableProperty OpacityProperty = BindableProperty.Create("Opacity", typeof(double), typeof(VisualElement), 1d);
		public static readonly BindableProperty RotationProperty = BindableProperty.Create("Rotation", typeof(double), typeof(VisualElement), 0d);
		public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create("BackgroundColor", typeof(Color), typeof(VisualElement), Color.Default);
		public static readonly BindableProperty HeightRequestProperty = BindableProperty.Create("HeightRequest", typeof(double), typeof(VisualElement), -1d);
		public static readonly BindableProperty WidthRequestProperty = BindableProperty.Create("WidthRequest", typeof(double), typeof(VisualElement), -1d);

		readonly ObservableCollection<Behavior> _behaviors = new ObservableCollection<Behavior>();

		public VisualElement()
		{
			_behaviors.CollectionChanged += (s, e) =>
			{
				if (e.OldItems != null)
					foreach (Behavior b in e.OldItems)
						b.DetachFrom(this);
				if (e.NewItems != null)
					foreach (Behavior b in e.NewItems)
						b.AttachTo(this);
			};
		}

		public IList<Behavior> Behaviors => _behaviors;

		public bool IsVisible { get { return (bool)GetValue(IsVisibleProperty); } set { SetValue(IsVisibleProperty, value); } }
		public bool IsEnabled { get { return (bool)GetValue(IsEnabledProperty); } set { SetValue(IsEnabledProperty, value); } }
		public double Opacity { get { return (double)GetValue(OpacityProperty); } set { SetValue(OpacityProperty, value); } }
		public double Rotation { get { return (double)GetValue(RotationProperty); } set { SetValue(RotationProperty, value); } }
		public Color BackgroundColor { get { return (Color)GetValue(BackgroundColorProperty); } set { SetValue(BackgroundColorProperty, value); } }
		public double HeightRequest { get { return (double)GetValue(HeightRequestProperty); } set { SetValue(HeightRequestProperty, value); } }
		public double WidthRequest { get { return (double)GetValue(WidthRequestProperty); } set { SetValue(WidthRequestProperty, value); } }

		public bool IsFocused { get; private set; }

		public Rectangle Bounds { get; private set; } = new Rectangle(0, 0, -1, -1);
		public double X => Bounds.X;
		public double Y => Bounds.Y;
		public double Width => Bounds.Width;
		public double Height => Bounds.Height;

		public event EventHandler<FocusEventArgs> Focused;
		public event EventHandler<FocusEventArgs> Unfocused;

		public void Layout(Rectangle bounds)
		{
			// Only Width and Height notifications are raised here, none for X or Y, and there is
			// no SizeChanged event; Xamarin.Forms raises both.
			Bounds = bounds;
			OnPropertyChanged("Width");
			OnPropertyChanged("Height");
		}

		public bool Focus()
		{
			if (!IsFocused)
			{
				IsFocused = true;
				Focused?.Invoke(this, new FocusEventArgs(this, true));
			}
			return true;
		}

		public void Unfocus()
		{
			if (IsFocused)
			{
				IsFocused = false;
				Unfocused?.Invoke(this, new FocusEventArgs(this, false));
			}
		}
	}

	public class View : VisualElement
	{
		public IList<IGestureRecognizer> GestureRecognizers { get; } = new List<IGestureRecognizer>();
	}

	public abstract class Layout : View
	{
	}

	public abstract class Layout<T> : Layout where T : View
	{
		readonly ObservableCollection<T> _children = new ObservableCollection<T>();

		protected Layout()
		{
			_children.CollectionChanged += (s, e) =>
			{
				// Removed children keep their Parent here, whereas Xamarin.Forms sets a removed
				// child's Parent back to null.
				if (e.NewItems != null)
					foreach (T child in e.NewItems)
						child.Parent = this;
			};
		}

		public IList<T> Children => _children;

		protected override IEnumerable<Element> ChildElements => _children;
	}

	public class ContentView : Layout
	{
		public static readonly BindableProperty ContentProperty = BindableProperty.Create("Content", typeof(View), typeof(ContentView),
			propertyChanged: (b, o, n) => { if (n != null) ((View)n).Parent = (Element)b; });

		public View Content { get { return (View)GetValue(ContentProperty); } set { SetValue(ContentProperty, value); } }

		protected override IEnumerable<Element> ChildElements { get { yield return Content; } }
	}
}
