/*
 * Multi-binding converter that shows an element only when the first value reads as true and the
 * role in the second value is -1 or 3.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Voco.Shared.Converter
{
    public class RoomForbiddenVisible : IMultiValueConverter
    {
        private static Lazy<RoomForbiddenVisible> _lazyInstance = new Lazy<RoomForbiddenVisible>(() =>
        {
            return new RoomForbiddenVisible();
        });

        public static RoomForbiddenVisible Instance
        {
            get
            {
                return _lazyInstance.Value;
            }
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Parsing goes through ToString, so a bool true ("True") and the string "true"
                // both count; a null value throws and is caught, giving Collapsed, and an
                // unparsable flag becomes false.
                bool.TryParse(values[0].ToString(), out var isForbidden);

                // An unparsable role becomes 0, which matches neither -1 nor 3.
                int.TryParse(values[1].ToString(), out var roleInRoom);
                if (isForbidden)
                {
                    if (roleInRoom == -1 || roleInRoom == 3)
                        return Visibility.Visible;
                }
            }
            catch
            {

            }
            return Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
