/*
 * Shows an off-screen rendered view in a WPF element and forwards the element's keyboard and mouse
 * input to a WebViewOsrProxy. Proxy paint events are merged into a full-frame pixel array under a
 * lock, next to a one-byte-per-pixel alpha map. Three paint indices link the stages: a 20 ms timer
 * invalidates the element when the latest painted index differs from the last drawn one, and
 * OnRender rebuilds a WriteableBitmap from the array and draws it. The alpha map drives hit
 * testing, so transparent pixels miss. Create wires the handlers only after the base succeeds,
 * Destroy unwires them, and Loaded and Unloaded start and stop the timer.
 */
using EvneVik.WebView.Args;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using EvneVik;
using EvneVik.WebView;

namespace SelbeVel.UI
{
    public class WebViewOsr : WebViewBase
    {
        /// <summary>
        /// Same object as the base class's _browserProxy, held with its concrete type so the paint
        /// and cursor events and the Fire*Event input methods can be reached.
        /// </summary>
        WebViewOsrProxy _osrBrowserProxy;
        Image _offScreenRenderContainer;
        /// <summary>
        /// Alpha channel only, one byte per pixel in row order (Width * Height bytes), rebuilt from
        /// each paint buffer and read by IsPointTransparent through _imageAlphaData.
        /// </summary>
        byte[] _osrAlphaData;
        /// <summary>
        /// Full frame in 4-byte-per-pixel order (Width * Height * 4 bytes); written by
        /// OnPaintBitToGlobalMemory and read by GenerateImage, both only while holding
        /// _lockWriteMemory.
        /// </summary>
        byte[] _osrImageData;
        /// <summary>
        /// Width and height of the frame in _osrImageData; set under the same lock so GenerateImage
        /// never pairs the array with another frame's size.
        /// </summary>
        int _osrImageWidth;
        int _osrImageHeight;
        WriteableBitmap _memoryBitmap;
        /// <summary>
        /// The bitmap OnRender draws; GenerateImage either replaces it or overwrites it in place
        /// from _osrImageData.
        /// </summary>
        WriteableBitmap _frameBitmap;
        /// <summary>
        /// Paint index of the frame last handed to DrawImage; the timer requests a redraw while
        /// this differs from _curDrawIndex.
        /// </summary>
        long _lastDrawIndex;
        /// <summary>
        /// Paint index whose pixels are currently in _frameBitmap; GenerateImage returns early when
        /// it already equals _curDrawIndex.
        /// </summary>
        long _curGenerateImgIndex;
        /// <summary>
        /// Paint index of the newest frame copied into _osrImageData.
        /// </summary>
        long _curDrawIndex;
        /// <summary>
        /// Starts false and is never set in this class, so the verbose size and dirty-rectangle
        /// logging stays off unless this changes.
        /// </summary>
        bool _bIsDebugOutputFile = false;
        /// <summary>
        /// Holds a reference to _osrAlphaData, not a copy, so alpha writes in the paint handler are
        /// seen at once by hit testing.
        /// </summary>
        private ImageAlphaData _imageAlphaData = new ImageAlphaData();
        private object _lockWriteMemory = new object();
        /// <summary>
        /// Last dirty rectangle written by OnPaintBitToWriteBitmap.
        /// </summary>
        private Int32Rect _clipDictRect = new Int32Rect(0, 0, 0, 0);
        /// <summary>
        /// Fires every 20 ms once started, which gives at most about 50 redraw requests per second.
        /// </summary>
        private Timer _timer = new Timer(20);
        public WebViewOsr()
        {
            // The proxy must exist before Create or Destroy run, since both subscribe to or
            // unsubscribe from its events.
            this._browserProxy = new WebViewOsrProxy();
            this._osrBrowserProxy = this._browserProxy as WebViewOsrProxy;

            Loaded += OnLoaded;
            Unloaded += OnUnloaded;

            // Kept stopped here; OnLoaded starts it, so no redraw polling happens before the
            // element is in a visual tree.
            _timer.Enabled = false;
            _timer.Elapsed += OnRefreshTimer;
            _timer.AutoReset = true;
        }

        /// <summary>
        /// Returns true only when the base creation succeeds and the handlers are wired; any
        /// exception is logged and yields false with nothing rolled back.
        /// </summary>
        public override bool Create()
        {
            Logging.Info("Enter");
            Trace.WriteLine("[Zed] WebViewOsr Create");
            bool ret = false;
            try
            {
                if (base.Create())
                {
                    // Input handlers are attached only after the base reports success, so a failed
                    // creation leaves the element ignoring keyboard and mouse.
                    InitOsrControl();

                    this._osrBrowserProxy.OnCursorChanged += OnHandleCursorChanged;
                    this._osrBrowserProxy.OnPaintBitUpdated += OnHandlePaintBitUpdated;
                    ret = true;
                }
            }
            catch (Exception ex)
            {
                Logging.Exception("Create exception : " + ex.Message);
                Trace.WriteLine("[Zed] WebViewOsr Create：" + ex.Message);
            }
            Logging.Info("Leave");
            return ret;
        }


        /// <summary>
        /// Always returns true, whatever base.Destroy returns; the input handlers and proxy events
        /// wired in Create are removed here.
        /// </summary>
        public override bool Destroy()
        {
            Logging.Info("Enter");
            Trace.WriteLine("[Zed] WebViewOsr Destroy");
            base.Destroy();

            UninitOsrControl();

            this._osrBrowserProxy.OnCursorChanged -= OnHandleCursorChanged;
            this._osrBrowserProxy.OnPaintBitUpdated -= OnHandlePaintBitUpdated;
            Logging.Info("Leave");
            return true;
        }

        /// <summary>
        /// Mouse.OverrideCursor applies to the whole application, which is why OnMouseLeave resets
        /// it to null.
        /// </summary>
        private void OnHandleCursorChanged(object sender, Int32 cursor)
        {
            Mouse.OverrideCursor = this.TranslateCursor(cursor);
        }

        /// <summary>
        /// Maps the proxy's integer cursor codes to WPF cursors; any code without a case, including
        /// negatives, falls back to the arrow.
        /// </summary>
        private Cursor TranslateCursor(Int32 wkeCursor)
        {
            Cursor nCursor = null;
            switch (wkeCursor)
            {
                case 0: nCursor = Cursors.Arrow; break;
                case 1: nCursor = Cursors.Cross; break;
                case 2: nCursor = Cursors.Hand; break;
                case 3: nCursor = Cursors.IBeam; break;
                case 4: nCursor = Cursors.Wait; break;
                case 5: nCursor = Cursors.Help; break;
                case 14: nCursor = Cursors.SizeNS; break;
                case 15: nCursor = Cursors.SizeWE; break;
                case 16: nCursor = Cursors.SizeNESW; break;
                case 17: nCursor = Cursors.SizeNWSE; break;
                case 18: nCursor = Cursors.SizeNWSE; break;
                case 38: nCursor = Cursors.No; break;
                default: nCursor = Cursors.Arrow; break;
            }

            return nCursor;
        }

        // 保留拷贝到WriteableBitmap的代码
        private void OnPaintBitToWriteBitmap(PaintBitUpdatedArgs paintBitUpdatedEventArgs)
        {
            // Writes only the dirty rectangle of a paint event straight into _frameBitmap; the
            // buffer holds just that rectangle, packed row after row.
            try
            {
                // A new bitmap is created when none exists or the frame size differs from the
                // current bitmap's size.
                if (this._frameBitmap == null || this._frameBitmap.Width != paintBitUpdatedEventArgs.Width ||
                    this._frameBitmap.Height != paintBitUpdatedEventArgs.Height)
                {
                    if (this._bIsDebugOutputFile)
                    {
                        Logging.Info(
                            string.Format("PaintUpdate _frameBitmap SizeChange : ({0}, {1})", paintBitUpdatedEventArgs.Width,
                                paintBitUpdatedEventArgs.Height));
                        Logging.Info(string.Format("PaintUpdate Dirty : ({0}, {1}, {2}, {3})", paintBitUpdatedEventArgs.DirtyX,
                            paintBitUpdatedEventArgs.DirtyY, paintBitUpdatedEventArgs.DirtyW, paintBitUpdatedEventArgs.DirtyH));
                    }
                    // At 96 DPI a bitmap's Width and Height equal its pixel size, which is why
                    // they are compared directly with the event's pixel sizes.
                    this._frameBitmap = new WriteableBitmap(paintBitUpdatedEventArgs.Width, paintBitUpdatedEventArgs.Height,
                        96, 96, PixelFormats.Pbgra32, null);
                    var clipRect = new Int32Rect(paintBitUpdatedEventArgs.DirtyX,
                        paintBitUpdatedEventArgs.DirtyY, paintBitUpdatedEventArgs.DirtyW, paintBitUpdatedEventArgs.DirtyH);
                    // Source stride is one dirty row in bytes: a dirty width of 100 in Pbgra32 (32
                    // bits) gives 100 * 32 / 8 = 400 bytes.
                    var stride = paintBitUpdatedEventArgs.DirtyW * _frameBitmap.Format.BitsPerPixel / 8;
                    _frameBitmap.WritePixels(clipRect, paintBitUpdatedEventArgs.Buffer, stride, 0);
                    _clipDictRect = clipRect;
                }
                else
                {
                    if (this._bIsDebugOutputFile)
                    {
                        Logging.Info(
                            string.Format("PaintUpdate _frameBitmap Not SizeChange ({0}, {1})", paintBitUpdatedEventArgs.Width,
                                paintBitUpdatedEventArgs.Height));
                        Logging.Info(string.Format("PaintUpdate Dirty : ({0}, {1}, {2}, {3})", paintBitUpdatedEventArgs.DirtyX,
                            paintBitUpdatedEventArgs.DirtyY, paintBitUpdatedEventArgs.DirtyW, paintBitUpdatedEventArgs.DirtyH));
                    }

                    var clipRect = new Int32Rect(paintBitUpdatedEventArgs.DirtyX,
                        paintBitUpdatedEventArgs.DirtyY, paintBitUpdatedEventArgs.DirtyW, paintBitUpdatedEventArgs.DirtyH);
                    var stride = paintBitUpdatedEventArgs.DirtyW * _frameBitmap.Format.BitsPerPixel / 8;
                    // AddDirtyRect is used between Lock and Unlock, and it marks only the changed
                    // area for the display to refresh.
                    _frameBitmap.Lock();
                    _frameBitmap.WritePixels(clipRect, paintBitUpdatedEventArgs.Buffer, stride, 0);
                    _frameBitmap.AddDirtyRect(clipRect);
                    _frameBitmap.Unlock();
                    _clipDictRect = clipRect;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[Zed] PaintUpdate exception : " + ex.Message);
                Logging.Exception("PaintUpdate exception: " + ex.Message);
            }

        }

        /// <summary>
        /// 拷贝到全局图片内存
        /// </summary>
        /// <param name="task"></param>
        private void OnPaintBitToGlobalMemory(PaintBitUpdatedArgs task)
        {

            try
            {
                // The lock keeps GenerateImage from copying the array while it is half updated or
                // swapped for a new size.
                lock (this._lockWriteMemory)
                {
                    this._osrImageWidth = task.Width;
                    this._osrImageHeight = task.Height;
                    // Frame size in bytes at 4 bytes per pixel, e.g. 800 x 600 gives 1,920,000.
                    var imageByte = task.Width * task.Height * 4;
                    // On the first frame or a size change the array is replaced and the buffer is
                    // taken as a full frame; its first imageByte bytes are copied.
                    if (this._osrImageData == null || this._osrImageData.Length != imageByte)
                    {
                        this._osrImageData = new byte[imageByte];
                        MemoryStream mstreamCopyToMemory = new MemoryStream(_osrImageData);
                        mstreamCopyToMemory.Write(task.Buffer, 0, imageByte);

                        mstreamCopyToMemory.Flush();
                        mstreamCopyToMemory.Close();
                    }
                    else
                    {
                        // A dirty rectangle that covers the whole frame is copied in one write;
                        // the stream wraps the fixed array, so a longer buffer fails and lands in
                        // the catch.
                        if (task.DirtyW == task.Width && task.DirtyH == task.Height)
                        {
                            MemoryStream mstreamCopyToMemory = new MemoryStream(_osrImageData);
                            mstreamCopyToMemory.Write(task.Buffer, 0, task.Buffer.Length);

                            mstreamCopyToMemory.Flush();
                            mstreamCopyToMemory.Close();
                        }
                        else
                        {
                            // Partial update: each dirty row is packed in the buffer but lies at
                            // its own offset in the full frame, so rows are copied one by one.
                            var osrImageStream = (Stream)new MemoryStream(_osrImageData);
                            Int32Rect clipRect = new Int32Rect(task.DirtyX, task.DirtyY, task.DirtyW, task.DirtyH);
                            for (int y = 0; y < clipRect.Height; y++)
                            {
                                // Destination offset of dirty row y; with Width 800 and dirty
                                // origin (10, 20), row 0 starts at 10*4 + 20*800*4 = 64040 and row
                                // 1 at 67240.
                                var start = clipRect.X * 4 + (y + clipRect.Y) * task.Width * 4;
                                osrImageStream.Seek(start, SeekOrigin.Begin);
                                // The source rows follow each other with no padding, so row y
                                // begins at y * DirtyW * 4 bytes.
                                osrImageStream.Write(task.Buffer, y * clipRect.Width * 4, clipRect.Width * 4);
                            }

                            osrImageStream.Flush();
                            osrImageStream.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[Zed] PaintUpdate exception : " + ex.Message);
                Logging.Exception("PaintUpdate exception: " + ex.Message);
            }

        }

        /// <summary>
        /// 处理绘图消息
        /// </summary>
        /// <param name="paintBitUpdatedEventArgs"></param>
        private void OnHandlePaintBitUpdated(object sender, PaintBitUpdatedArgs paintBitUpdatedEventArgs)
        {
            if (this._bIsDebugOutputFile)
            {
                Logging.Info(string.Format("Enter PaintIndex:{0}", paintBitUpdatedEventArgs.PaintIndex));
            }

            Trace.WriteLine(string.Format("OnHandlePaintBitUpdated:{0}", paintBitUpdatedEventArgs.PaintIndex));

            try
            {
                // Pixels are 4 bytes with alpha last, the Pbgra32 byte order the bitmaps here use,
                // so alpha sits at byte offset 3.
                int pixelByte = 4;
                // The alpha map is reallocated whenever the pixel count changes; a new map is all
                // zero, which counts as transparent until pixels are written.
                if (this._osrAlphaData == null || paintBitUpdatedEventArgs.Width * paintBitUpdatedEventArgs.Height != this._osrAlphaData.Length)
                {
                    var pixelCount = paintBitUpdatedEventArgs.Width * paintBitUpdatedEventArgs.Height;
                    this._osrAlphaData = new byte[pixelCount];

                }

                // Full-frame paint: pixel i's alpha is byte i * 4 + 3 of the buffer.
                if (paintBitUpdatedEventArgs.DirtyW == paintBitUpdatedEventArgs.Width && paintBitUpdatedEventArgs.DirtyH == paintBitUpdatedEventArgs.Height)
                {
                    var pixelCount = paintBitUpdatedEventArgs.Width * paintBitUpdatedEventArgs.Height;
                    for (var i = 0; i < pixelCount; ++i)
                    {
                        this._osrAlphaData[i] = paintBitUpdatedEventArgs.Buffer[i * pixelByte + 3];
                    }
                }
                else
                {
                    // Partial paint: map index of the dirty rectangle's top-left pixel; with Width
                    // 800 and origin (10, 20) it is 20 * 800 + 10 = 16010.
                    var pixelPosStart = paintBitUpdatedEventArgs.DirtyY * paintBitUpdatedEventArgs.Width +
                                        paintBitUpdatedEventArgs.DirtyX;
                    var pixelAlphaIdx = 3;
                    for (var h = 0; h < paintBitUpdatedEventArgs.DirtyH; ++h)
                    {
                        for (var w = 0; w < paintBitUpdatedEventArgs.DirtyW; ++w)
                        {
                            var posImageAlpha = pixelPosStart + paintBitUpdatedEventArgs.Width * h + w;
                            // The source index moves 4 bytes per pixel without a row gap, while
                            // the target jumps a full frame row per h (row 1 starts at 16810 in
                            // the example above).
                            this._osrAlphaData[posImageAlpha] = paintBitUpdatedEventArgs.Buffer[pixelAlphaIdx];
                            pixelAlphaIdx += pixelByte;
                        }
                    }
                }

                // Size and map are updated together, so IsPointTransparent computes indices
                // against the matching frame.
                this._imageAlphaData.Width = paintBitUpdatedEventArgs.Width;
                this._imageAlphaData.Height = paintBitUpdatedEventArgs.Height;
                this._imageAlphaData.PointAlphaData = this._osrAlphaData;

                // Pixel data is merged after the alpha map, and both come before the paint index
                // update below.
                OnPaintBitToGlobalMemory(paintBitUpdatedEventArgs);

                // The paint index is recorded after the pixel copy, so a render in between never
                // marks this index as drawn with the old pixels. The timer compares it with the
                // last drawn index to decide whether a redraw is needed.
                _curDrawIndex = paintBitUpdatedEventArgs.PaintIndex;
                Trace.WriteLine(string.Format("CurDrawIndex:{0}", _curDrawIndex));
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[Zed] PaintUpdate exception : " + ex.Message);
                Logging.Exception("PaintUpdate exception: " + ex.Message);
            }

            if (this._bIsDebugOutputFile)
            {
                Logging.Info(string.Format("Leave PaintIndex:{0}", paintBitUpdatedEventArgs.PaintIndex));
            }
        }


        /// <summary>
        /// 生成界面可渲染的图片
        /// </summary>
        private bool GenerateImage(bool bIsThread = true)
        {
            // Read outside the lock: when no newer paint has arrived, the existing bitmap is
            // reused and no copy is made.
            if (_curGenerateImgIndex == _curDrawIndex)
            {
                return true;
            }

            // Holding the same lock as OnPaintBitToGlobalMemory guarantees the array and its width
            // and height belong to one frame while being copied.
            lock (this._lockWriteMemory)
            {
                try
                {
                    // Before the first paint there is no data; the method then returns false and
                    // _frameBitmap stays as it was.
                    if (this._osrImageData != null && this._osrImageWidth > 0 && this._osrImageHeight > 0)
                    {
                        // A true argument forces a fresh bitmap on every call; with false, as
                        // OnRender passes, the bitmap is only replaced when absent or when the
                        // frame size changed.
                        if (bIsThread || this._frameBitmap == null || this._frameBitmap.Width != this._osrImageWidth ||
                        this._frameBitmap.Height != this._osrImageHeight)
                        {
                            this._frameBitmap = new WriteableBitmap(this._osrImageWidth, this._osrImageHeight,
       96, 96, PixelFormats.Pbgra32, null);
                            int stride = this._osrImageWidth * _frameBitmap.Format.BitsPerPixel / 8;
                            var clipRect = new Int32Rect(0, 0, this._osrImageWidth, this._osrImageHeight);
                            // The whole frame is copied, not just the last dirty rectangle,
                            // because several paints may have merged into the array since the last
                            // render.
                            _frameBitmap.WritePixels(clipRect, this._osrImageData, stride, 0);
                        }
                        else
                        {
                            int stride = this._osrImageWidth * _frameBitmap.Format.BitsPerPixel / 8;
                            var clipRect = new Int32Rect(0, 0, this._osrImageWidth, this._osrImageHeight);
                            // Same-size path: the existing bitmap is overwritten in place and the
                            // full area is marked dirty for the display.
                            _frameBitmap.Lock();
                            _frameBitmap.WritePixels(clipRect, this._osrImageData, stride, 0);
                            _frameBitmap.AddDirtyRect(clipRect);
                            _frameBitmap.Unlock();
                        }

                        Trace.WriteLine(string.Format("GenerateImage -- _curGenerateImgIndex:{0}, _curDrawIndex:{1}, _lastDrawIndex:{2}", _curGenerateImgIndex, _curDrawIndex, _lastDrawIndex));
                        // Records the paint index now baked into the bitmap; if a paint lands
                        // after this, the two differ again and the next render copies once more.
                        _curGenerateImgIndex = this._curDrawIndex;
                        return true;
                    }
                }
                catch (Exception)
                {
                }
            }
            // Reached when no frame exists yet or when the copy threw; the exception is swallowed
            // and the caller goes on with the old bitmap.
            return false;
        }



        private void OnRefreshTimer(object source, ElapsedEventArgs e)
        {
            try
            {
                // Runs on a timer thread; differing indices mean a painted frame has not yet been
                // drawn.
                if (_lastDrawIndex != _curDrawIndex)
                {
                    // InvalidateVisual has to run on the element's own dispatcher thread, so it is
                    // handed to Helper.InvokeOnUIAsync instead of being called here.
                    Helper.InvokeOnUIAsync(() => { InvalidateVisual(); });


                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        // 绘制到界面
        protected override void OnRender(DrawingContext dc)
        {
            try
            {
                base.OnRender(dc);


                // Brings _frameBitmap up to the newest painted frame before drawing; its return
                // value is not checked, so a failure just draws the previous bitmap.
                GenerateImage(false);
                // Before any frame exists there is nothing to draw, and _lastDrawIndex is left
                // unchanged.
                if (this._frameBitmap == null || this._frameBitmap.Width == 0 || this._frameBitmap.Height == 0)
                {
                    return;
                }
                // Uses the index actually in the bitmap, not _curDrawIndex, so a paint that
                // arrives during this render still differs and the timer asks for one more redraw.
                _lastDrawIndex = _curGenerateImgIndex;
                // Drawn at the origin at its 96 DPI size, so one unit of element space matches one
                // frame pixel, which the alpha map hit test relies on.
                dc.DrawImage(this._frameBitmap,
                new Rect(0, 0, this._frameBitmap.Width, this._frameBitmap.Height));
                Trace.WriteLine(string.Format("OnRender --- _curGenerateImgIndex:{0}, _curDrawIndex:{1}, _lastDrawIndex:{2}", _curGenerateImgIndex, _curDrawIndex, _lastDrawIndex));
            }
            catch (Exception ex)
            {
                Logging.Info($"Leave PaintIndex:{ex.ToString()}");
            }
        }

        /// <summary>
        /// Keyboard and text use the Preview (tunneling) events so this element sees them before
        /// any child; UninitOsrControl removes exactly the same set.
        /// </summary>
        private void InitOsrControl()
        {
            this.PreviewKeyDown += this.OnKeyDown_offScreenRenderContainer;
            this.PreviewKeyUp += this.OnKeyUp_offScreenRenderContainer;
            this.MouseWheel += this.OnMouseWheel_offScreenRenderContainer;
            this.MouseMove += this.OnMouseMove_offScreenRenderContainer;
            this.MouseLeave += this.OnMouseLeave_offScreenRenderContainer;
            this.MouseLeftButtonDown += this.OnMouseLButtonDown_offScreenRenderContainer;
            this.MouseLeftButtonUp += this.OnMouseLButtonUp_offScreenRenderContainer;
            this.MouseRightButtonDown += this.OnMouseRButtonDown_offScreenRenderContainer;
            this.MouseRightButtonUp += this.OnMouseRButtonUp_offScreenRenderContainer;
            this.PreviewTextInput += this.OnTextInput;
        }

        private void UninitOsrControl()
        {
            this.PreviewKeyDown -= this.OnKeyDown_offScreenRenderContainer;
            this.PreviewKeyUp -= this.OnKeyUp_offScreenRenderContainer;
            this.MouseWheel -= this.OnMouseWheel_offScreenRenderContainer;
            this.MouseMove -= this.OnMouseMove_offScreenRenderContainer;
            this.MouseLeave -= this.OnMouseLeave_offScreenRenderContainer;
            this.MouseLeftButtonDown -= this.OnMouseLButtonDown_offScreenRenderContainer;
            this.MouseLeftButtonUp -= this.OnMouseLButtonUp_offScreenRenderContainer;
            this.MouseRightButtonDown -= this.OnMouseRButtonDown_offScreenRenderContainer;
            this.MouseRightButtonUp -= this.OnMouseRButtonUp_offScreenRenderContainer;
            this.PreviewTextInput -= this.OnTextInput;
        }

        /// <summary>
        /// Anything that cannot be judged counts as transparent: negative coordinates, an empty
        /// map, a zero size, an out-of-range index or an exception.
        /// </summary>
        private bool IsPointTransparent(Point p)
        {
            try
            {
                // returns true if point is transparent


                bool ret =
                    true; // the default result would be "transparent", so if conditions aren't met this will be the result

                if (!(p.X < 0 || p.Y < 0 || this._imageAlphaData.PointAlphaData.Length == 0 ||
                      this._imageAlphaData.Width <= 0 || this._imageAlphaData.Height <= 0))
                {
                    // Points past the right or bottom edge are clamped to the last column or row
                    // instead of being rejected.
                    p.X = (p.X >= this._imageAlphaData.Width) ? this._imageAlphaData.Width - 1 : p.X;
                    p.Y = (p.Y >= this._imageAlphaData.Height) ? this._imageAlphaData.Height - 1 : p.Y;
                    // Fractions are truncated: with Width 800, point (850.7, 10.2) clamps to x 799
                    // and gives index 10 * 800 + 799 = 8799.
                    var pos = (int)p.Y * this._imageAlphaData.Width + (int)p.X;
                    if (pos < this._imageAlphaData.PointAlphaData.Length)
                    {
                        // Only a fully transparent pixel (alpha 0) counts; any nonzero alpha is
                        // opaque for hit testing.
                        ret = _imageAlphaData.PointAlphaData[pos] == 0;
                    }
                }

                return ret;
            }
            catch (Exception ex)
            {
                Logging.Exception($"Calculate transparent exception : {ex}");
                // Returning true on error means a failed check lets input pass through rather than
                // capturing it.
                return true;
            }
        }


        protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters)
        {
            Point p = hitTestParameters.HitPoint;
            try
            {

                // Without a Child every point hits this element; with one, transparency decides
                // the result.
                if (this.Child != null)
                {
                    if (IsPointTransparent(p))
                    {
                        // Returning null makes the point a miss for this element, so pointer input
                        // reaches whatever lies beneath; the child's hit testing is switched off
                        // along with it.
                        this.Child.IsHitTestVisible = false;
                        return null;
                    }

                    this.Child.IsHitTestVisible = true;
                }

            }
            catch (Exception ex)
            {
                Trace.WriteLine("[Zed] HitTestCore exception : " + ex.Message);
                Logging.Exception("Exception: " + ex.Message);
            }

            // Opaque points, and the case with no Child, report this element as hit.
            return new PointHitTestResult(this, p);
        }

        /// <summary>
        /// Adds bit 0x4000 only when the key is auto-repeating; no other key state is passed.
        /// </summary>
        private uint GetKeyEventFlags(KeyEventArgs e)
        {
            uint flags = 0;
            if (e.IsRepeat)
                flags |= 0x4000;
            return flags;
        }

        /// <summary>
        /// Combines the pressed buttons into one bit mask: left 0x01, right 0x02, middle 0x10; left
        /// and right together give 0x03.
        /// </summary>
        private uint GetMouseEventFlags(MouseEventArgs e)
        {
            uint flags = 0;

            if (e.LeftButton == MouseButtonState.Pressed)
                flags |= 0x01;
            if (e.MiddleButton == MouseButtonState.Pressed)
                flags |= 0x10;
            if (e.RightButton == MouseButtonState.Pressed)
                flags |= 0x02;

            return flags;
        }

        /// <summary>
        /// Clears the application-wide cursor set from the proxy's cursor events so it does not
        /// stay in effect outside this element.
        /// </summary>
        private void OnMouseLeave_offScreenRenderContainer(object sender, MouseEventArgs e)
        {
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Carries the composed text, which key down and up events do not give, so a typed
        /// character reaches the proxy as down, press and up; empty text is not sent.
        /// </summary>
        private void OnTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (e.Text.Length > 0)
                {
                    this._osrBrowserProxy.FireKeyPressEvent(new FireKeyPressEventToMbArgs()
                    {
                        Code = e.Text,
                        Flags = 0,
                        SystemKey = false
                    });
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[Zed] OnTextInput exception : " + ex.Message);
                Logging.Exception("Exception: " + ex.Message);
            }
        }

        private void OnKeyDown_offScreenRenderContainer(object sender, KeyEventArgs e)
        {
            try
            {
                // KeyInterop.VirtualKeyFromKey turns the WPF key into a Win32 virtual-key code.
                this._osrBrowserProxy.FireKeyDownEvent(new FireKeyEventToMbArgs()
                {
                    VirtualKey = (uint)KeyInterop.VirtualKeyFromKey(e.Key),
                    Flags = GetKeyEventFlags(e),
                    SystemKey = false,
                });
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[Zed] OnKeyDown_offScreenRenderContainer exception : " + ex.Message);
                Logging.Exception("Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Mirrors the key-down handler, with the same code and repeat flag, so every press the
        /// proxy sees can be paired with its release.
        /// </summary>
        private void OnKeyUp_offScreenRenderContainer(object sender, KeyEventArgs e)
        {
            try
            {
                this._osrBrowserProxy.FireKeyUpEvent(new FireKeyEventToMbArgs()
                {
                    VirtualKey = (uint)KeyInterop.VirtualKeyFromKey(e.Key),
                    Flags = GetKeyEventFlags(e),
                    SystemKey = false
                });
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[Zed] OnKeyUp_offScreenRenderContainer exception : " + ex.Message);
                Logging.Exception("Exception: " + ex.Message);
            }
        }

        private void OnMouseMove_offScreenRenderContainer(object sender, MouseEventArgs e)
        {
            try
            {
                // hit-test image for hover tip mouse event
                Point p = e.GetPosition((sender as UIElement));
                // Over transparent pixels the move is not forwarded at all, and the child stops
                // taking hits until the pointer is over an opaque pixel again.
                if (Child != null)
                {
                    if (IsPointTransparent(p))
                    {
                        Child.IsHitTestVisible = false;
                        return;
                    }

                    Child.IsHitTestVisible = true;
                }

                // Coordinates are truncated to whole pixels, e.g. (12.7, 3.2) becomes (12, 3);
                // message and button flags travel with them.
                this._osrBrowserProxy.FireMouseEvent(new FireMouseEventToMbArgs()
                {
                    Message = 0x0200
                    ,
                    X = (int)e.GetPosition(this).X,
                    Y = (int)e.GetPosition(this).Y,
                    Flags = GetMouseEventFlags(e)
                });
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[Zed] OnMouseMove_offScreenRenderContainer exception : " + ex.Message);
                Logging.Exception("Exception: " + ex.Message);
            }
        }

        private void OnMouseLButtonDown_offScreenRenderContainer(object sender, MouseEventArgs e)
        {
            try
            {
                // Focus is taken first so that later key and text events, which are listened for
                // on this element, are delivered to the proxy.
                this.Focus();
                this._osrBrowserProxy.FireMouseEvent(new FireMouseEventToMbArgs()
                {
                    Message = 0x0201
                    ,
                    X = (int)e.GetPosition(this).X,
                    Y = (int)e.GetPosition(this).Y,
                    Flags = GetMouseEventFlags(e)
                });
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[Zed] OnMouseLButtonDown_offScreenRenderContainer exception : " + ex.Message);
                Logging.Exception("Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Each button handler sends its own fixed message code with the same truncated coordinates
        /// and the button mask after the change.
        /// </summary>
        private void OnMouseLButtonUp_offScreenRenderContainer(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this._osrBrowserProxy.FireMouseEvent(new FireMouseEventToMbArgs()
                {
                    Message = 0x0202
                    ,
                    X = (int)e.GetPosition(this).X,
                    Y = (int)e.GetPosition(this).Y,
                    Flags = GetMouseEventFlags(e)
                });
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[Zed] OnMouseLButtonUp_offScreenRenderContainer exception : " + ex.Message);
                Logging.Exception("Exception: " + ex.Message);
            }
        }

        private void OnMouseRButtonDown_offScreenRenderContainer(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this._osrBrowserProxy.FireMouseEvent(new FireMouseEventToMbArgs()
                {
                    Message = 0x0204
                    ,
                    X = (int)e.GetPosition(this).X,
                    Y = (int)e.GetPosition(this).Y,
                    Flags = GetMouseEventFlags(e)
                });
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[Zed] OnMouseRButtonDown_offScreenRenderContainer exception : " + ex.Message);
                Logging.Exception("Exception: " + ex.Message);
            }
        }

        private void OnMouseRButtonUp_offScreenRenderContainer(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this._osrBrowserProxy.FireMouseEvent(new FireMouseEventToMbArgs()
                {
                    Message = 0x0205
                    ,
                    X = (int)e.GetPosition(this).X,
                    Y = (int)e.GetPosition(this).Y,
                    Flags = GetMouseEventFlags(e)
                });
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[Zed] OnMouseRButtonUp_offScreenRenderContainer exception : " + ex.Message);
                Logging.Exception("Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// The wheel delta from WPF is passed on unchanged, with position and button mask taken
        /// like the other mouse handlers.
        /// </summary>
        private void OnMouseWheel_offScreenRenderContainer(object sender, MouseWheelEventArgs e)
        {
            try
            {
                this._osrBrowserProxy.FireMouseWheelEvent(new FireMouseWheelEventToMbArgs()
                {
                    X = (int)e.GetPosition(this).X,
                    Y = (int)e.GetPosition(this).Y,
                    Delta = e.Delta,
                    Flags = GetMouseEventFlags(e)
                });
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[Zed] OnMouseWheel_offScreenRenderContainer exception : " + ex.Message);
                Logging.Exception("Exception: " + ex.Message);
            }
        }

        // Event

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            Logging.Info("Enter");
            Trace.WriteLine("[Zed] WebViewOsr Loaded");
            // Loaded may fire more than once; starting a running timer keeps it running, so redraw
            // polling lasts while the element is in a tree.
            _timer.Start();
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            Logging.Info("Enter");
            Trace.WriteLine("[Zed] WebViewOsr OnUnloaded");
            // Stopping the timer ends redraw requests while detached; paint events may still
            // update the pixel array meanwhile.
            _timer.Stop();
        }
    }
}
