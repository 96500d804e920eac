/*
 * Multi-value converter that formats a position and a maximum, both in seconds, as "hh:mm:ss /
 * hh:mm:ss". It expects values[0] as the position, values[1] as the maximum, values[2] as a
 * preview flag, and values[3] as a key that must occur in the parameter text; every other case
 * yields the dashed placeholder.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace PelbeZa.Convert
{
    public class TimeLongToString : IMultiValueConverter
    {
        private static readonly Lazy<TimeLongToString> Lazy = new Lazy<TimeLongToString>(() => new TimeLongToString());
        public static TimeLongToString Instance => Lazy.Value;

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {

                // This is a substring test, so parameter "12" also accepts key "1"; a null
                // parameter throws and ends in the placeholder.
                if (values.Length >= 4 && parameter.ToString().Contains(values[3].ToString()))
                {
                    double fVlaue = 0;
                    double fMax = 0;
                    // A failed parse leaves 0, so the result shows 00:00:00 instead of failing.
                    double.TryParse(values[0].ToString(), out fVlaue);
                    double.TryParse(values[1].ToString(), out fMax);
                    bool isPreview = true;
                    // TryParse writes false when the text is not a boolean, so an unparsable flag
                    // shows the times rather than the placeholder.
                    bool.TryParse(values[2].ToString(), out isPreview);



                    if (isPreview == false)
                    {
                        // Example: 75.4 and 3725 give "00:01:15 / 01:02:05"; fractions are dropped
                        // and days are not shown, so durations of 24 hours or more wrap.
                        return TimeSpan.FromSeconds(fVlaue).ToString(@"hh\:mm\:ss") + " / " + TimeSpan.FromSeconds(fMax).ToString(@"hh\:mm\:ss");
                    }
                    else
                    {
                        return "--:-- / --:--";
                    }
                }

            }
            catch { }



            return "--:-- / --:--";
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
