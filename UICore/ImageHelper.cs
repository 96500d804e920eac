using System;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace UICore
{
    /// <summary>
    /// Loads images off the UI thread. Images from a URL are kept in a file cache under the temp
    /// folder, so a URL is downloaded once. A failed load gives null.
    /// </summary>
    public class ImageHelper
    {
        public static ImageHelper Instance { get; } = new ImageHelper();

        private static readonly HttpClient httpClient = new HttpClient();

        private readonly string cacheDir = Path.Combine(Path.GetTempPath(), "UICore", "ImageCache");

        /// <summary>
        /// decodeWidth is the pixel width the image is decoded to; 0 keeps its own size.
        /// </summary>
        public async Task<ImageSource> ReqCacheImageAsync(string url, int decodeWidth)
        {
            // A local path or file URI needs no download.
            if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri) && uri.IsFile)
                return await ReqFileImageAsync(uri.LocalPath, decodeWidth);
            try
            {
                string file = Path.Combine(cacheDir, Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(url))));
                if (!File.Exists(file))
                {
                    byte[] data = await httpClient.GetByteArrayAsync(url);
                    Directory.CreateDirectory(cacheDir);
                    // Written aside and moved in, so a reader never sees half a file.
                    string temp = file + "." + Guid.NewGuid().ToString("N");
                    await File.WriteAllBytesAsync(temp, data);
                    try
                    {
                        File.Move(temp, file);
                    }
                    catch (IOException)
                    {
                        // Another request cached the same URL first.
                        File.Delete(temp);
                    }
                }
                return await ReqFileImageAsync(file, decodeWidth);
            }
            catch
            {
                return null;
            }
        }

        public Task<ImageSource> ReqFileImageAsync(string path, int decodeWidth)
        {
            return Task.Run<ImageSource>(() =>
            {
                try
                {
                    using (FileStream stream = File.OpenRead(path))
                    {
                        BitmapImage image = new BitmapImage();
                        image.BeginInit();
                        image.CacheOption = BitmapCacheOption.OnLoad;
                        image.DecodePixelWidth = decodeWidth;
                        image.StreamSource = stream;
                        image.EndInit();
                        // Frozen so the UI thread may use what this pool thread decoded.
                        image.Freeze();
                        return image;
                    }
                }
                catch
                {
                    return null;
                }
            });
        }
    }
}
