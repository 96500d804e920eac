/*
 * Converter that shows an element only when the bound value's text is exactly "1" or "2"; null and
 * every other value collapse it.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Voco.Shared.Converter
{
    class RoomOwnerOrAdminCtxMenuVisibility : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (value != null)
                {
                    var valueString = value.ToString();
                    // The match is on text, so int 2 matches but " 2" or "02" does not.
                    if (valueString == "1" || valueString == "2")
                        return Visibility.Visible;
                }
            }
            catch (Exception)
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
