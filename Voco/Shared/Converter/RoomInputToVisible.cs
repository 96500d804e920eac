/*
 * Multi-binding converter for a forbidden flag and a role: roles 1 and 2 are shown in either case,
 * role 3 only when the flag is false, and every other role is collapsed.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Voco.Shared.Converter
{
    public class RoomInputToVisible : IMultiValueConverter
    {
        private static Lazy<RoomInputToVisible> _lazyInstance = new Lazy<RoomInputToVisible>(() =>
        {
            return new RoomInputToVisible();
        });

        public static RoomInputToVisible Instance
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
                // A null in either slot throws and is caught, giving Collapsed; text that does not
                // parse yields false for the flag and 0 for the role.
                bool.TryParse(values[0].ToString(), out var isForbidden);

                int.TryParse(values[1].ToString(), out var roleInRoom);
                if (isForbidden)
                {
                    if (roleInRoom == 2 || roleInRoom == 1)
                        return Visibility.Visible;
                }
                else
                {
                    // Flag "False" with role 3 gives Visible, while flag "True" with role 3 gives
                    // Collapsed.
                    if (roleInRoom == 2 || roleInRoom == 1 || roleInRoom == 3)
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
