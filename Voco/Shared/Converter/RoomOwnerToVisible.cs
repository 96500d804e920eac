/*
 * Converter over a numeric role, with the mode chosen by the parameter: with no parameter only 1
 * is shown, with "+" only 2 and 3 are shown, and with any other parameter every role but 1 is
 * shown.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Voco.Shared.Converter
{
    public class RoomOwnerToVisible : IValueConverter
    {
        private static Lazy<RoomOwnerToVisible> _lazyInstance = new Lazy<RoomOwnerToVisible>(() =>
        {
            return new RoomOwnerToVisible();
        });

        public static RoomOwnerToVisible Instance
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
                // Null or non-numeric values throw here and end as Collapsed in every mode.
                long superId = long.Parse(value.ToString());
                if (parameter == null)
                {
                    if (superId == 1)
                    {
                        return Visibility.Visible;
                    }
                    return Visibility.Collapsed;
                }

                // The parameter is compared by its text; with "+", role 1 or any role other than 2
                // and 3 skips the if and reaches the final Collapsed.
                if (parameter.ToString() == "+")
                {
                    if (superId == 2 || superId == 3)
                    {
                        return Visibility.Visible;
                    }
                }
                else
                {
                    // Parameter "-" with role 3 gives Visible, and with role 1 gives Collapsed.
                    if (superId == 1)
                    {
                        return Visibility.Collapsed;
                    }
                    return Visibility.Visible;
                }

            }
            catch
            {

            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
