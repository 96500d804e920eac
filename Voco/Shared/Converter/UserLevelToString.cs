/*
 * Formats a user level as "LV" followed by the number, adding one when any parameter is given and
 * capping the result at 60.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Voco.Shared.Converter
{
    class UserLevelToString : IValueConverter
    {
        private static Lazy<UserLevelToString> lazyInstance = new Lazy<UserLevelToString>(() =>
        {
            return new UserLevelToString();
        });

        public static UserLevelToString Instance
        {
            get
            {
                return lazyInstance.Value;
            }
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (value == null)
                {
                    return "";
                }

                // A null value, or one that Convert.ToInt32 rejects, gives an empty string.
                int lv = System.Convert.ToInt32(value);
                if (parameter != null)
                {
                    lv += 1;
                }
                // The cap applies after the increment, so 59 with a parameter shows LV60 and 60
                // with a parameter also shows LV60; there is no lower bound, so -3 shows LV-3.
                if (lv > 60)
                {
                    lv = 60;
                }

                return $"LV{lv}";
            }
            catch
            {

            }
            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
