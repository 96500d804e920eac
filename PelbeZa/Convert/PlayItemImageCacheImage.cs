/*
 * WPF value converter that turns an image-type MediaInfo into an AsyncTask. The binding then reads
 * that object's AsyncValue, which is filled later from UICore.ImageHelper's cache: first the
 * thumbnail, then the full image, with a shared fail image as the fallback. Every other input gets
 * an AsyncTask whose AsyncValue ends as the fail image.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace PelbeZa.Convert
{
    public class PlayItemImageCacheImage : IValueConverter
    {

        /// <summary>
        /// The lazy singleton is also how AsyncTask reaches FailImage.
        /// </summary>
        private static readonly Lazy<PlayItemImageCacheImage> _lazyInstance = new Lazy<PlayItemImageCacheImage>(() => new PlayItemImageCacheImage());
        public static PlayItemImageCacheImage Instance => _lazyInstance.Value;

        public BitmapImage FailImage { get; set; } = null;

        public PlayItemImageCacheImage()
        {
            // If the pack resource cannot be loaded, FailImage stays null, and a failed load then
            // leaves AsyncValue null.
            try
            {
                FailImage = new BitmapImage(new Uri("pack://application:,,,/PelbeZa;Component/Resources/fail.png"));
            }
            catch { }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Only items whose integer iType equals MediaType.Image (0) load URLs; videos,
                // nulls and other objects fall through to an empty task.
                if ((value is MediaInfo item) && item.iType==(int)MediaType.Image)
                {
                    return new AsyncTask(item.sUrl, item.sThumbnailUrl);
                }
            }
            catch
            {
            }
            return new AsyncTask(null, null);
        }

        /// <summary>
        /// One-way only: nothing is converted back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
        /// <summary>
        /// Binding wrapper: it raises PropertyChanged for "AsyncValue" after each image arrives, so
        /// a binding on AsyncValue updates as loading proceeds.
        /// </summary>
        public class AsyncTask : INotifyPropertyChanged
        {
            public AsyncTask(string sUrl, string sThumbnailUrl)
            {
                try
                {
                    LoadImageAsync(sUrl, sThumbnailUrl);
                }
                catch
                {
                }
            }

            /// <summary>
            /// async void runs synchronously up to the first await, so with no URL the fail image
            /// is set before the constructor returns; all exceptions are swallowed here.
            /// </summary>
            private async void LoadImageAsync(string sUrl, string sThumbnailUrl)
            {
                try
                {
                    if (!string.IsNullOrEmpty(sUrl))
                    {
                        if (!string.IsNullOrEmpty(sThumbnailUrl))
                        {
                            // The thumbnail is published first so something shows while the full
                            // image loads; the full-image result then overwrites it.
                            AsyncValue = await UICore.ImageHelper.Instance.ReqCacheImageAsync(sThumbnailUrl, 0);
                            if (PropertyChanged != null)
                            {
                                PropertyChanged(this, new PropertyChangedEventArgs("AsyncValue"));
                            }
                        }
                        AsyncValue = await UICore.ImageHelper.Instance.ReqCacheImageAsync(sUrl, 0);
                    }

                    // A null full-image result replaces even a successfully loaded thumbnail with
                    // the fail image.
                    if (AsyncValue == null)
                    {
                        AsyncValue = PlayItemImageCacheImage.Instance.FailImage;
                    }

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("AsyncValue"));
                    }
                }
                catch
                {
                }
            }
            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// The setter raises no notification itself; only the explicit PropertyChanged calls
            /// above refresh bindings.
            /// </summary>
            public object AsyncValue { get; set; }
        }
    }
}
