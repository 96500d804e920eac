/*
 * Converter that shows an element only for a non-empty string.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Voco.Shared.Converter
{
    public class StringToVisibility : IValueConverter
    {
        private static Lazy<StringToVisibility> _lazyInstance = new Lazy<StringToVisibility>(() =>
        {
            return new StringToVisibility();
        });

        public static StringToVisibility Instance
        {
            get
            {
                return _lazyInstance.Value;
            }
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (value == null)
                {
                    return Visibility.Collapsed;
                }

                // The as-cast yields null for a value that is not a string, so an int such as 5
                // collapses as well; a whitespace string such as " " stays Visible.
                if (string.IsNullOrEmpty(value as string))
                {
                    return Visibility.Collapsed;
                }
            }
            catch
            {

            }
            // Reached for any string with at least one character.
            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
