/*
 * Shows an element only when the bound value and the converter parameter have different string
 * forms. A null on either side still gives Hidden rather than Visible, as does an exception from
 * ToString, and ConvertBack returns null. One shared instance is created lazily.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Globalization;

namespace Zenterix.UpdatePlugin.Convert
{
    public class UnEqualToVisibility : IValueConverter
    {
        private static readonly Lazy<UnEqualToVisibility> lazy = new Lazy<UnEqualToVisibility>(() => new UnEqualToVisibility());
        public static UnEqualToVisibility Instance { get => lazy.Value; }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (value == null || parameter == null)
                {
                    return Visibility.Hidden;
                }

                // Ordinal comparison, so value 3 against parameter "03" counts as unequal and
                // shows the element.
                if (value.ToString() != parameter.ToString())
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
