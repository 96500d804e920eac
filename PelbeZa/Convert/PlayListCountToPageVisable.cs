/*
 * Singleton WPF converter that returns Visible only when the bound value is a List<MediaInfo> with
 * more than one entry, and Hidden otherwise.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PelbeZa.Convert
{
    public class PlayListCountToPageVisable : IValueConverter
    {
        private static readonly Lazy<PlayListCountToPageVisable> Lazy = new Lazy<PlayListCountToPageVisable>(() => new PlayListCountToPageVisable());
        public static PlayListCountToPageVisable Instance => Lazy.Value;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // An empty or single-item list, null, or any value that is not a List<MediaInfo>
                // falls through to Hidden.
                if ((value is List<MediaInfo> pages) && pages.Count>1)
                {
                    return Visibility.Visible;
                }
            }
            catch
            {
            }
            // Hidden, unlike Collapsed, keeps the element's layout space.
            return Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
