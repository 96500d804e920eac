/*
 * Turns a countdown value into a verification-code button caption. A positive count gives the
 * retry label with the number in parentheses. Anything else gives the plain request label.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Data;

namespace PelreDor.Convert
{
    class CountDownToText : IValueConverter
    {
        public static CountDownToText Instance = new CountDownToText();
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Null, zero, negative and non-numeric values all end at the default label; a
                // failed parse throws, and the catch swallows it. For example, 45 gives the retry
                // text ending in "(45)".
                if (value != null)
                    return int.Parse(value.ToString()) > 0 ? ("重新获取(" + value.ToString() + ")") : "获取验证码";
            }
            catch { }

            return "获取验证码";
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        { return null; }
    }

}
