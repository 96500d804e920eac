/*
 * Maps a user level to a brush in the same bands of ten as UserLevelToColor and keeps its own
 * cache of one brush per band. The first band is opaque. The higher bands, and both stops of the
 * top band's gradient, use alpha 48 of 255 and so are translucent tints.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Voco.Shared.Converter
{
    public class UserLevelToTalkColor : IValueConverter
    {
        private static Lazy<UserLevelToTalkColor> _lazyInstance = new Lazy<UserLevelToTalkColor>(() =>
        {
            return new UserLevelToTalkColor();
        });

        public static UserLevelToTalkColor Instance
        {
            get
            {
                return _lazyInstance.Value;
            }
        }

        /// <summary>
        /// Kept apart from UserLevelToColor's cache; keys 0 to 5 stand for the bands of ten, and
        /// key 5 stands for 50 and above.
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
                    // A failed conversion leaves level 0, which lands in the first band along with
                    // negative levels.
                    lv = System.Convert.ToInt32(value);
                }
                catch
                {

                }

                // Level 12 lands in band 1, whose color has alpha 48.
                if (lv < 10)
                {
                    if (!_dictColors.ContainsKey(0))
                    {
                        _dictColors.Add(0, new SolidColorBrush(Color.FromArgb(255, 45, 52, 69)));
                    }
                    return _dictColors[0];
                }
                else if (lv < 20)
                {
                    if (!_dictColors.ContainsKey(1))
                    {
                        _dictColors.Add(1, new SolidColorBrush(Color.FromArgb(48, 68, 145, 255)));
                    }
                    return _dictColors[1];
                }
                else if (lv < 30)
                {
                    if (!_dictColors.ContainsKey(2))
                    {
                        _dictColors.Add(2, new SolidColorBrush(Color.FromArgb(48, 255, 92, 101)));
                    }
                    return _dictColors[2];
                }
                else if (lv < 40)
                {
                    if (!_dictColors.ContainsKey(3))
                    {
                        _dictColors.Add(3, new SolidColorBrush(Color.FromArgb(48, 255, 105, 243)));
                    }
                    return _dictColors[3];
                }
                else if (lv < 50)
                {
                    if (!_dictColors.ContainsKey(4))
                    {
                        _dictColors.Add(4, new SolidColorBrush(Color.FromArgb(48, 138, 84, 255)));
                    }

                    return _dictColors[4];
                }
                else if (lv >= 50)
                {
                    if (!_dictColors.ContainsKey(5))
                    {
                        // Every level that reaches this branch is 50 or more, so no level gets
                        // past the chain. The gradient has no points set and so runs diagonally
                        // from the top-left to the bottom-right corner.
                        _dictColors.Add(5, new LinearGradientBrush(new GradientStopCollection() {
                            new GradientStop(new Color(){ A=48, R=255,G=67,B=5}, 0),
                            new GradientStop(new Color(){ A=48, R=255,G=192,B=1}, 1)
                        }));
                    }
                    return _dictColors[5];
                }
            }
            catch
            {

            }
            // Reached only after an exception; it returns a new, uncached brush equal to the first
            // band's.
            return new SolidColorBrush(Color.FromArgb(255, 45, 52, 69));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // ConvertBack throws, so bindings using this converter can only pass values one way.
            throw new NotImplementedException();
        }
    }
}
