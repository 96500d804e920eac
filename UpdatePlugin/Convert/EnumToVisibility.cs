/*
 * Maps a bound value to Visible when its integer form equals the integer parsed from the converter
 * parameter, and to Hidden otherwise. A value or parameter that cannot be converted, including a
 * null parameter, is caught and also gives Hidden.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Zenterix.UpdatePlugin.ViewModel;
using System.Globalization;

namespace Zenterix.UpdatePlugin.Convert
{
    public class EnumToVisibility : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // An enum value converts to its underlying number, so parameter "2" matches the
                // third member of a default-numbered enum.
                int intvalue = System.Convert.ToInt32(value);
                int paramIntValue = int.Parse(parameter.ToString());
                return intvalue == paramIntValue ? Visibility.Visible : Visibility.Hidden;
            }
            catch (Exception ex)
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
