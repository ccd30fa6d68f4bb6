// Stand-in for Xamarin.Forms' controls: each keeps its properties and raises its events when its state changes
// in code (Text set, SendClicked, Activate); nothing is drawn.
using System;
using System.Collections;
using System.Windows.Input;

namespace Xamarin.Forms
{
	public class TextChangedEventArgs : EventArgs
	{
		public TextChangedEventArgs(string oldTextValue, string newTextValue)
		{
			OldTextValue = oldTextValue;
			NewTextValue = newTextValue;
		}

		public string OldTextValue { get; }
		public string NewTextValue { get; }
	}

	public class Keyboard
	{
		readonly string _name;
		Keyboard(string name) { _name = name; }
		public static Keyboard Default { get; } = new Keyboard("Default");
		/// <summary>
		/// Only these three keyboards exist here; Xamarin.Forms also offers others such as Email,
		/// Telephone and Url.
		/// </summary>
		public static Keyboard Text { get; } = new Keyboard("Text");
		public static Keyboard Numeric { get; } = new Keyboard("Numeric");
		public override string ToString() => _name;
	}

	public class Label : View
	{
		public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(Label));
		public string Text { get { return (string)GetValue(TextProperty); } set { SetValue(TextProperty, value); } }
	}

	public class InputView : View
	{
		public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(InputView), null, BindingMode.TwoWay,
			propertyChanged: (b, o, n) => ((InputView)b).TextChanged?.Invoke(b, new TextChangedEventArgs((string)o, (string)n)));

		public string Text { get { return (string)GetValue(TextProperty); } set { SetValue(TextProperty, value); } }

		public event EventHandler<TextChangedEventArgs> TextChanged;
	}

	public class Entry : InputView
	{
	}

	public class Editor : InputView
	{
	}

	public class Button : View
	{
		public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(Button));
		public static readonly BindableProperty CommandProperty = BindableProperty.Create("Command", typeof(ICommand), typeof(Button));
		public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create("CommandParameter", typeof(object), typeof(Button));

		public string Text { get { return (string)GetValue(TextProperty); } set { SetValue(TextProperty, value); } }
		public ICommand Command { get { return (ICommand)GetValue(CommandProperty); } set { SetValue(CommandProperty, value); } }
		public object CommandParameter { get { return GetValue(CommandParameterProperty); } set { SetValue(CommandParameterProperty, value); } }

		public event EventHandler Clicked;

		public void SendClicked()
		{
			if (!IsEnabled)
				return;
			if (Command != null && Command.CanExecute(CommandParameter))
				Command.Execute(CommandParameter);
			Clicked?.Invoke(this, EventArgs.Empty);
		}
	}

	public class Image : View
	{
	}

	public class DatePicker : View
	{
		/// <summary>
		/// The default is the date on which the type was first loaded and stays fixed after that,
		/// and no MinimumDate or MaximumDate clamps a set value, unlike the Xamarin.Forms
		/// DatePicker.
		/// </summary>
		public static readonly BindableProperty DateProperty = BindableProperty.Create("Date", typeof(DateTime), typeof(DatePicker), DateTime.Today, BindingMode.TwoWay);
		public DateTime Date { get { return (DateTime)GetValue(DateProperty); } set { SetValue(DateProperty, value); } }
	}

	public class TimePicker : View
	{
		public static readonly BindableProperty TimeProperty = BindableProperty.Create("Time", typeof(TimeSpan), typeof(TimePicker), TimeSpan.Zero, BindingMode.TwoWay);
		public TimeSpan Time { get { return (TimeSpan)GetValue(TimeProperty); } set { SetValue(TimeProperty, value); } }
	}

	public class StackLayout : Layout<View>
	{
	}

	public class Grid : Layout<View>
	{
	}

	public class RelativeLayout : Layout<View>
	{
	}

	public class DataTemplate
	{
		readonly Func<object> _loadTemplate;

		public DataTemplate() { }
		public DataTemplate(Func<object> loadTemplate) { _loadTemplate = loadTemplate; }
		public DataTemplate(Type type) { _loadTemplate = () => Activator.CreateInstance(type); }

		public object CreateContent() => _loadTemplate?.Invoke();
	}

	public class ItemTappedEventArgs : EventArgs
	{
		public ItemTappedEventArgs(object group, object item)
		{
			Group = group;
			Item = item;
		}

		public object Group { get; }
		public object Item { get; }
	}

	public enum ScrollToPosition { MakeVisible, Start, Center, End }

	public class ListView : View
	{
		public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource", typeof(IEnumerable), typeof(ListView));
		public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create("SelectedItem", typeof(object), typeof(ListView), null, BindingMode.OneWayToSource);
		public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create("ItemTemplate", typeof(DataTemplate), typeof(ListView));

		public IEnumerable ItemsSource { get { return (IEnumerable)GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }
		public object SelectedItem { get { return GetValue(SelectedItemProperty); } set { SetValue(SelectedItemProperty, value); } }
		public DataTemplate ItemTemplate { get { return (DataTemplate)GetValue(ItemTemplateProperty); } set { SetValue(ItemTemplateProperty, value); } }

		/// <summary>
		/// Only ListView can raise this event, and nothing in this stub does, so handlers never run
		/// here; in Xamarin.Forms a user's tap raises it.
		/// </summary>
		public event EventHandler<ItemTappedEventArgs> ItemTapped;

		// There is no screen to scroll: the call is accepted and changes nothing.
		public void ScrollTo(object item, ScrollToPosition position, bool animated)
		{
		}
	}

	public enum ToolbarItemOrder { Default, Primary, Secondary }

	public class MenuItem : Element
	{
		public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(MenuItem));
		public static readonly BindableProperty CommandProperty = BindableProperty.Create("Command", typeof(ICommand), typeof(MenuItem));
		public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create("CommandParameter", typeof(object), typeof(MenuItem));

		public string Text { get { return (string)GetValue(TextProperty); } set { SetValue(TextProperty, value); } }
		public string Icon { get; set; }
		public ICommand Command { get { return (ICommand)GetValue(CommandProperty); } set { SetValue(CommandProperty, value); } }
		public object CommandParameter { get { return GetValue(CommandParameterProperty); } set { SetValue(CommandParameterProperty, value); } }

		public event EventHandler Clicked;

		// What a tap on the item does (XF: IMenuItemController.Activate).
		public void Activate()
		{
			if (Command != null && Command.CanExecute(CommandParameter))
				Command.Execute(CommandParameter);
			Clicked?.Invoke(this, EventArgs.Empty);
		}
	}

	public class ToolbarItem : MenuItem
	{
		public ToolbarItem() { }

		public ToolbarItem(string name, string icon, Action activated, ToolbarItemOrder order = ToolbarItemOrder.Default, int priority = 0)
		{
			Text = name;
			Icon = icon;
			Order = order;
			Priority = priority;
			// A null action is accepted here and simply adds no Clicked handler, whereas the
			// Xamarin.Forms constructor throws ArgumentNullException for it.
			if (activated != null)
				Clicked += (s, e) => activated();
		}

		public ToolbarItemOrder Order { get; set; }
		public int Priority { get; set; }
	}
}
