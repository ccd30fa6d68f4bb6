using System;
using System.Globalization;
using Xamarin.Forms;

namespace CommonAppBaseNetStandard.Helpers
{
    /// <summary>
    /// Binds a boolean the other way round: true becomes false and false becomes true.
    /// </summary>
    public class InvertBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not a bool, null included, counts as false and so converts to true.
            return !(value is bool b && b);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The same inversion both ways, so two-way bindings round-trip.
            return !(value is bool b && b);
        }
    }
}
