/*
 * Shows an element only when the bound value and the converter parameter have the same string
 * form. A null on either side, a mismatch or an exception from ToString gives Hidden, and
 * ConvertBack returns null. One shared instance is created lazily for callers that use the static
 * property.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Globalization;

namespace Zenterix.UpdatePlugin.Convert
{
    public class EqualToVisibility : IValueConverter
    {
        /// <summary>
        /// Lazy with its default mode builds the instance once, even if several threads read
        /// Instance at the same moment.
        /// </summary>
        private static readonly Lazy<EqualToVisibility> lazy = new Lazy<EqualToVisibility>(() => new EqualToVisibility());
        public static EqualToVisibility Instance { get => lazy.Value; }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (value == null || parameter == null)
                {
                    return Visibility.Hidden;
                }

                // The comparison is an exact ordinal match of the two strings, so value 3 and
                // parameter "3" match, but "03" or a different letter case does not.
                if (value.ToString() == parameter.ToString())
                {
                    return Visibility.Visible;
                }
            }
            catch
            {
            }
            return Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
