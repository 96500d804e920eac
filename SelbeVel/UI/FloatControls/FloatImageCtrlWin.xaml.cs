/*
 * Window that shows one image over a brushed background and can be dragged with the left mouse
 * button. FloatImageCtrl creates it and passes in the image, the brush and the image layout.
 * FloatImageCtrl also reads IsMouseDown to tell a user drag apart from a move it made itself.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SelbeVel.UI.FloatControls
{
    /// <summary>
    /// FloatImageCtrlWin.xaml 的交互逻辑
    /// </summary>
    public partial class FloatImageCtrlWin : System.Windows.Window
    {

        private FloatImageCtrl parentCtrl;
        /// <summary>
        /// The flag is set on mouse-down before DragMove and cleared when DragMove returns. While set,
        /// the follower logic reverses direction.
        /// </summary>
        private bool _mouseDown;

        public FloatImageCtrlWin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each call builds a new BitmapImage from the URI. Nothing happens if the named image
        /// element is absent.
        /// </summary>
        public void SetImage(Uri source)
        {
            if (ImageCtrl != null)
            {
                this.ImageCtrl.Source = new BitmapImage(source);
            }
        }

        public void SetBkColor(Brush crBrush)
        {
            if (Bk != null)
            {
                this.Bk.Background = crBrush;
            }
        }

        public void SetFloatCtrl(FloatImageCtrl ctrl)
        {
            parentCtrl = ctrl;
        }

        public bool IsMouseDown()
        {
            return _mouseDown;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            try
            {
                base.OnMouseLeftButtonDown(e);
                // DragMove throws unless the left button is down, hence this check. DragMove
                // blocks until the button is released, so every LocationChanged during the drag
                // sees the flag set. The finally clause clears the flag even if DragMove throws.
                if (e.ButtonState == MouseButtonState.Pressed)
                {
                    _mouseDown = true;
                    try
                    {
                        this.DragMove();
                    }
                    finally
                    {
                        _mouseDown = false;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            try
            {
                base.OnMouseLeftButtonUp(e);
                // Also clears the flag for a button-up that arrives outside DragMove.
                _mouseDown = false;
            }
            catch (Exception ex)
            {
            }
        }

        public void setCtrlMargin(Thickness mgr)
        {
            this.ImageCtrl.Margin = mgr;
        }
        /// <summary>
        /// Sizes only the image element. FloatImageCtrl sets the window's own size.
        /// </summary>
        public void setCtrlSize(System.Windows.Size size)
        {
            this.ImageCtrl.Width = size.Width;
            this.ImageCtrl.Height = size.Height;
        }
        public void setCtrlVerticalAlignment(System.Windows.VerticalAlignment align)
        {
            this.ImageCtrl.VerticalAlignment = align; ;
        }
        public void setCtrlHorizontalAlignment(System.Windows.HorizontalAlignment align)
        {
            this.ImageCtrl.HorizontalAlignment = align;
        }
    }
}
