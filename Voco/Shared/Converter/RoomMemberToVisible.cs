/*
 * Converter that shows an element when the bound id is anything but -1; any non-null parameter
 * inverts that.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Voco.Shared.Converter
{
    public class RoomMemberToVisible : IValueConverter
    {
        private static Lazy<RoomMemberToVisible> _lazyInstance = new Lazy<RoomMemberToVisible>(() =>
        {
            return new RoomMemberToVisible();
        });

        public static RoomMemberToVisible Instance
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
                // long.Parse throws on null or non-numeric input, and the catch then returns
                // Collapsed whatever the parameter, so a failed parse is never inverted.
                long superId = long.Parse(value.ToString());
                if (parameter == null)
                {
                    if (superId != -1)
                    {
                        return Visibility.Visible;
                    }
                    return Visibility.Collapsed;
                }

                // With a parameter, -1 gives Visible and 42 gives Collapsed.
                if (superId != -1)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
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
