using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace TransferUI.Utilities
{
    /// <summary>
    /// Turns the name of an application resource into the resource, for a Style bound to a style
    /// name; null when no resource has that name.
    /// </summary>
    public class StyleNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? null : Application.Current.TryFindResource(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
