/*
 * Multi-binding converter that yields true only when the first value's text is "1" and the second
 * and third values have equal text.
 */
using System;
using System.Windows.Data;

namespace Voco.Shared.Converter
{
    public class RoomCheckConverter : IMultiValueConverter
    {
        private static Lazy<RoomCheckConverter> lazyInstance = new Lazy<RoomCheckConverter>(() =>
        {
            return new RoomCheckConverter();
        });

        public static RoomCheckConverter Instance
        {
            get
            {
                return lazyInstance.Value;
            }
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // A null among the first three values gives false; fewer than three values throws
                // and is caught, which also gives false.
                if (values[0] != null && values[1] != null && values[2] != null)
                {
                    if (values[0].ToString() != "1")
                    {
                        return false;
                    }
                    // The values are compared as text, so int 7 and string "7" are equal: "1", 7,
                    // "7" gives true, and "2", 7, 7 gives false.
                    return values[1].ToString() == values[2].ToString();
                }
            }
            catch
            {

            }
            return false;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
