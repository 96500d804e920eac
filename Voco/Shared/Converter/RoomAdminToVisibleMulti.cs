/*
 * Multi-binding converter that shows an element when the bound user id equals the logged-in user's
 * id or the bound role is 1 or 2; any non-null parameter inverts that result.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Voco.Shared.Converter
{
    public class RoomAdminToVisibleMulti : IMultiValueConverter
    {
        private static Lazy<RoomAdminToVisibleMulti> _lazyInstance = new Lazy<RoomAdminToVisibleMulti>(() =>
        {
            return new RoomAdminToVisibleMulti();
        });

        public static RoomAdminToVisibleMulti Instance
        {
            get
            {
                return _lazyInstance.Value;
            }
        }

        /// <summary>
        /// values[0] is read as the user id and values[1] as the role, both through their text;
        /// fewer than two values throws and is caught, which gives Collapsed.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (values == null)
                    return Visibility.Collapsed;

                long uid = 0;
                long.TryParse(values == null ? "0" : values[0]?.ToString(), out uid);

                // TryParse writes 0 on failure, so an unparsable or null role ends as 0, not -1; a
                // null id likewise becomes 0.
                int role = -1;
                int.TryParse(values == null ? "-1" : values[1]?.ToString(), out role);

                if (parameter == null)
                {
                    if (uid == App.Ins.g_vm.lLoginUid || role == 2 || role == 1)
                    {
                        return Visibility.Visible;
                    }
                    return Visibility.Collapsed;
                }

                // With a parameter, the logged-in user's own id gives Collapsed, while another
                // user with role 3 gives Visible.
                if (uid == App.Ins.g_vm.lLoginUid || role == 2 || role == 1)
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

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
