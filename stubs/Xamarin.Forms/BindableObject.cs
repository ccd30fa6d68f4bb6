// Stand-in for Xamarin.Forms' BindableObject/BindableProperty: a per-object value store with change notification.
// No binding engine: XAML is not loaded, so {Binding} expressions are never applied.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Xamarin.Forms
{
	public enum BindingMode { Default, TwoWay, OneWay, OneWayToSource, OneTime }

	public sealed class BindableProperty
	{
		public delegate void BindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue);
		public delegate void BindingPropertyChangingDelegate(BindableObject bindable, object oldValue, object newValue);
		public delegate bool ValidateValueDelegate(BindableObject bindable, object value);
		public delegate object CoerceValueDelegate(BindableObject bindable, object value);

		public string PropertyName { get; private set; }
		public Type ReturnType { get; private set; }
		public Type DeclaringType { get; private set; }
		public object DefaultValue { get; private set; }
		public BindingMode DefaultBindingMode { get; private set; }
		internal ValidateValueDelegate ValidateValue;
		internal BindingPropertyChangedDelegate PropertyChanged;
		internal BindingPropertyChangingDelegate PropertyChanging;
		internal CoerceValueDelegate CoerceValue;

		public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null,
			BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate validateValue = null,
			BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangingDelegate propertyChanging = null,
			CoerceValueDelegate coerceValue = null)
		{
			if (defaultValue == null && returnType.IsValueType)
				defaultValue = Activator.CreateInstance(returnType);
			return new BindableProperty
			{
				PropertyName = propertyName, ReturnType = returnType, DeclaringType = declaringType, DefaultValue = defaultValue,
				DefaultBindingMode = defaultBindingMode, ValidateValue = validateValue, PropertyChanged = propertyChanged,
				PropertyChanging = propertyChanging, CoerceValue = coerceValue,
			};
		}
	}

	public abstract class BindableObject : INotifyPropertyChanged
	{
		public static readonly BindableProperty BindingContextProperty =
			BindableProperty.Create("BindingContext", typeof(object), typeof(BindableObject), propertyChanged: (b, o, n) => b.OnBindingContextChanged());

		readonly Dictionary<BindableProperty, object> _values = new Dictionary<BindableProperty, object>();

		public event PropertyChangedEventHandler PropertyChanged;
		public event PropertyChangingEventHandler PropertyChanging;
		public event EventHandler BindingContextChanged;

		public object BindingContext
		{
			get { return GetValue(BindingContextProperty); }
			set { SetValue(BindingContextProperty, value); }
		}

		public object GetValue(BindableProperty property)
		{
			object value;
			return _values.TryGetValue(property, out value) ? value : property.DefaultValue;
		}

		public void SetValue(BindableProperty property, object value)
		{
			// No check against ReturnType is made here: a value of another type is stored as given
			// and fails only at a typed getter's cast, whereas Xamarin.Forms rejects it with an
			// ArgumentException.
			if (property.CoerceValue != null)
				value = property.CoerceValue(this, value);
			if (property.ValidateValue != null && !property.ValidateValue(this, value))
				throw new ArgumentException("Value is an invalid value for " + property.PropertyName, "value");
			var old = GetValue(property);
			if (Equals(old, value))
			{
				_values[property] = value;
				return;
			}
			property.PropertyChanging?.Invoke(this, old, value);
			OnPropertyChanging(property.PropertyName);
			_values[property] = value;
			OnPropertyChanged(property.PropertyName);
			property.PropertyChanged?.Invoke(this, old, value);
		}

		protected virtual void OnBindingContextChanged()
		{
			BindingContextChanged?.Invoke(this, EventArgs.Empty);
		}

		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		protected virtual void OnPropertyChanging([CallerMemberName] string propertyName = null)
		{
			PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
		}
	}
}
