/*
 * Loads the updater's button, background and icon bitmaps once and serves them by string id.
 * ImageHelper is a lazily created singleton whose Init registers fifteen id and file name pairs
 * and then loads them one after another on a thread-pool task. Each ResourceImage first takes the
 * image embedded in the application assembly. If a file of the same name exists in an
 * UpdateResource folder beside the executable, it replaces the embedded one. QueryImage returns
 * images only after their Load has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;

namespace Zenterix.UpdatePlugin
{
    class ResourceImage
    {
        public string Id { get; set; }
        public BitmapImage ResImage { get; set; }
        /// <summary>
        /// File name used both inside the embedded Resources folder and inside the UpdateResource
        /// override folder.
        /// </summary>
        private readonly string FileName;

        public ResourceImage(string id, string fileName)
        {
            this.Id = id;
            this.FileName = fileName;
        }

        public void Load()
        {
            string resDirectoryPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpdateResource");

            string resPath = "pack://application:,,,/Lorrevia.UpdatePlugin.App;Component/Resources/" + FileName;
            string resfilePath = Path.Combine(resDirectoryPath, FileName);

            // The embedded pack URI image is always created first and serves as the fallback if
            // the override file cannot be read.
            ResImage = new BitmapImage(new Uri(resPath));

            if (File.Exists(resfilePath))
            {
                Task<BitmapImage> t =this.LoadImgAsync(resfilePath, this.ResImage);
                // Result blocks the calling thread until the file load on the thread pool
                // finishes; when called from Init, Load is itself running on a pool thread.
                ResImage = t.Result;
            }

            // Freezing makes the bitmap read-only, so UI-thread code can use it even though it was
            // created on a worker thread.
            ResImage.Freeze();

        }


        /// <summary>
        /// Any exception while reading or decoding the file is written to the console and
        /// defaultImg is returned, so ResImage ends up holding the embedded image instead.
        /// </summary>
        private async Task<BitmapImage> LoadImgAsync(string imgPath, BitmapImage defaultImg)
        {
            return await Task.Factory.StartNew<BitmapImage>(new Func<BitmapImage>(() =>
            {
                try
                {
                    // The file bytes are read into memory up front with File.ReadAllBytes, and
                    // OnLoad caching decodes the image fully at EndInit.
                    var img = new BitmapImage
                    {
                        CacheOption = BitmapCacheOption.OnLoad,
                        StreamSource = new MemoryStream(File.ReadAllBytes(imgPath))
                    };
                    img.BeginInit();
                    img.UriSource = new Uri(imgPath, UriKind.Absolute);
                    img.EndInit();

                    // Frozen on the worker thread that created it, so it can be handed back to
                    // other threads.
                    img.Freeze();

                    return img;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Load Image Exception:" + ex.Message + ", Image Path=" + imgPath);
                    return defaultImg;
                }
            }), CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
        }

    }

    class ImageHelper
    {
        private readonly List<ResourceImage> _resData = new List<ResourceImage>();

        public static ImageHelper Instance
        {
            get { return _lazy.Value; }
        }

        private ImageHelper()
        {

        }

        /// <summary>
        /// Entries are registered before any loading starts, so every id is found by QueryImage
        /// even while its bitmap is still being loaded.
        /// </summary>
        public async Task Init()
        {
            _resData.Add(new ResourceImage("Res_UpdateBtnNormal" , "update_btn_nor.png"));
            _resData.Add(new ResourceImage("Res_UpdateBtnHover"  , "update_btn_hover.png"));
            _resData.Add(new ResourceImage("Res_UpdateBtnPushed" , "update_btn_pushed.png"));
            _resData.Add(new ResourceImage("Res_RetryBtnNor",       "retry_btn_nor.png"));
            _resData.Add(new ResourceImage("Res_RetryBtnHover",     "retry_btn_hover.png"));
            _resData.Add(new ResourceImage("Res_RetryBtnpushed", "retry_btn_pushed.png"));
            _resData.Add(new ResourceImage("Res_CloseBtn", "close_btn.png"));
            _resData.Add(new ResourceImage("Res_CloseBtnHover", "close_btn_hover.png"));
            _resData.Add(new ResourceImage("Res_CloseBtnPushed", "close_btn_pushed.png"));
            _resData.Add(new ResourceImage("ResUpdateBk", "update_bk.png"));
            _resData.Add(new ResourceImage("ResNewVersionIcon", "new_version_icon.png"));
            _resData.Add(new ResourceImage("ResUpdateFinishedIcon", "update_finished_icon.png"));
            _resData.Add(new ResourceImage("ResIKnowBtnNormal", "i_know_btn_normal.png"));
            _resData.Add(new ResourceImage("ResIKnowBtnHover", "i_know_btn_hover.png"));
            _resData.Add(new ResourceImage("ResIKnowBtnPushed", "i_know_btn_pushed.png"));
            await Task.Factory.StartNew(() =>
            {
                foreach (var res in _resData)
                {
                    res.Load();
                }
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
        }

        public BitmapImage QueryImage(string id)
        {
            // Unknown ids return null; for a known id Find returns the first matching entry, whose
            // ResImage stays null until its Load has run.
            if (!this._resData.Exists((x => { return x.Id == id; })))
            {
                return null;
            }

            return this._resData.Find(x => x.Id == id).ResImage;

        }

        /// <summary>
        /// Lazy defers construction to the first Instance access and creates only one instance even
        /// if several threads read Instance at once.
        /// </summary>
        private static Lazy<ImageHelper> _lazy = new Lazy<ImageHelper>(() => { return new ImageHelper(); });
        
    }
}
