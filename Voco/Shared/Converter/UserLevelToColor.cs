/*
 * Maps a user level to a brush in bands of ten, from below 10 up to 50 and above, with a two-stop
 * gradient for the top band. Each band's brush is built on first use and cached. Repeated
 * conversions through the shared Instance therefore return the same brush object per band.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Voco.Shared.Converter
{
    public class UserLevelToColor : IValueConverter
    {
        private static Lazy<UserLevelToColor> _lazyInstance = new Lazy<UserLevelToColor>(() =>
        {
            return new UserLevelToColor();
        });

        public static UserLevelToColor Instance
        {
            get
            {
                return _lazyInstance.Value;
            }
        }

        /// <summary>
        /// Band cache keyed 0 to 5: band n covers levels 10n to 10n+9, and band 5 covers everything
        /// from 50 up.
        /// </summary>
        private Dictionary<int, Brush> _dictColors = new Dictionary<int, Brush>();


        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // A null value gives null rather than a brush.
                if (value == null)
                    return null;

                int lv = 0;
                try
                {
                    // A value that cannot be converted keeps level 0 and falls into the first
                    // band, as negative levels do.
                    lv = System.Convert.ToInt32(value);
                }
                catch
                {

                }

                // Level 25 fails the first two tests and lands in band 2, which gives RGB 255, 92,
                // 101.
                if (lv < 10)
                {
                    if (!_dictColors.ContainsKey(0))
                    {
                        _dictColors.Add(0, new SolidColorBrush(Color.FromArgb(255, 61, 217, 166)));
                    }
                    return _dictColors[0];
                }
                else if (lv < 20)
                {
                    if (!_dictColors.ContainsKey(1))
                    {
                        _dictColors.Add(1, new SolidColorBrush(Color.FromArgb(255, 68, 145, 255)));
                    }
                    return _dictColors[1];
                }
                else if (lv < 30)
                {
                    if (!_dictColors.ContainsKey(2))
                    {
                        _dictColors.Add(2, new SolidColorBrush(Color.FromArgb(255, 255, 92, 101)));
                    }
                    return _dictColors[2];
                }
                else if (lv < 40)
                {
                    if (!_dictColors.ContainsKey(3))
                    {
                        _dictColors.Add(3, new SolidColorBrush(Color.FromArgb(255, 255, 105, 243)));
                    }
                    return _dictColors[3];
                }
                else if (lv < 50)
                {
                    if (!_dictColors.ContainsKey(4))
                    {
                        _dictColors.Add(4, new SolidColorBrush(Color.FromArgb(255, 138, 84, 255)));
                    }
                    return _dictColors[4];
                }
                else if (lv >= 50)
                {
                    if (!_dictColors.ContainsKey(5))
                    {
                        // The preceding test is always true at this point, so every level returns
                        // from inside the chain. With no start or end point given, the gradient
                        // runs diagonally from the top-left to the bottom-right corner, per the
                        // LinearGradientBrush defaults.
                        _dictColors.Add(5, new LinearGradientBrush(new GradientStopCollection() {
                            new GradientStop(new Color(){ A=255, R=255,G=67,B=5}, 0),
                            new GradientStop(new Color(){ A=255, R=255,G=192,B=1}, 1)
                        }));
                    }
                    return _dictColors[5];
                }
            }
            catch
            {

            }
            // Reached only after an exception; it returns a new, uncached brush with the first
            // band's color.
            return new SolidColorBrush(Color.FromArgb(255, 61, 217, 166));
        }

        /// <summary>
        /// ConvertBack throws, so bindings using this converter can only pass values one way.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
