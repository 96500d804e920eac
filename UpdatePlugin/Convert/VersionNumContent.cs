/*
 * Formats a version as the parameter's prefix, a full-width colon, the letter v and the value, so
 * prefix "Current" and value "2.1.0" give "Current：v2.1.0". A null value or parameter makes
 * ToString throw, which is caught and yields an empty string. ConvertBack returns null.
 */
using System;

using System.Windows;


using System.Windows.Controls;

using System.Windows.Data;

using System.Globalization;



namespace Zenterix.UpdatePlugin.Convert

{
    class VersionNumContent : IValueConverter
    {

        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            try
            {
                string vNum = value.ToString();
                string vPrefix = parameter.ToString();
                return string.Format("{0}：v{1}", vPrefix, vNum);
            }
            catch(Exception ex)
            {
                
            }

            return "";

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
        #endregion
    }

}
