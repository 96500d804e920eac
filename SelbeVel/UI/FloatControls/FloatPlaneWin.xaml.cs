/*
 * Window that hosts one UserControl inside ParentGrid and can be dragged with the left mouse
 * button. FloatPanel creates it, links itself and passes in the panel and brush. FloatPanel also
 * reads IsMouseDown to tell a user drag apart from its own repositioning.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SelbeVel.UI.FloatControls
{
    /// <summary>
    /// FloatPlaneWin.xaml 的交互逻辑
    /// </summary>
    public partial class FloatPlaneWin : System.Windows.Window
    {

        private FloatPanel parentCtrl;
        private bool _mouseDown;
        /// <summary>
        /// Holds at most one hosted panel. It is set only through SetPannel and cleared by
        /// RemovePannel or OnClosed.
        /// </summary>
        private UserControl _panle;

        public FloatPlaneWin()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Removes the panel from the grid only when the finalizer runs on a thread with access to
        /// this window. Otherwise it does nothing.
        /// </summary>
        ~FloatPlaneWin()
        {
            if (_panle != null && ParentGrid != null && CheckAccess())
            {
                ParentGrid.Children.Remove(_panle);
            }

        }
        /// <summary>
        /// Drops the panel and grid references, after which SetBkColor does nothing.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            _panle = null;
            ParentGrid = null;
        }

        public void SetPannel(UserControl panle)
        {
            try
            {
                // A second panel is ignored until RemovePannel clears the first one. Nothing is
                // added before SetFloatCtrl links a control.
                if (_panle == null && panle != null && parentCtrl != null)
                {
                    this.ParentGrid.Children.Add(panle);
                    _panle = panle;
                }
            }
            catch (Exception ex)
            {
            }
        }

        public void RemovePannel()
        {
            if (_panle != null && parentCtrl != null)
            {
                this.ParentGrid.Children.Remove(_panle);
                _panle = null;
                // Closing follows removal, so removing the panel ends this window. A closed WPF
                // window cannot be shown again.
                this.Close();
            }
        }

        public void SetBkColor(Brush crBrush)
        {
            if (ParentGrid != null)
            {
                this.ParentGrid.Background = crBrush;
            }
        }

        public void SetFloatCtrl(FloatPanel ctrl)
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
                if (e.ButtonState == MouseButtonState.Pressed)
                {
                    _mouseDown = true;
                    try
                    {
                        // DragMove returns when the button is released, so the flag is true for
                        // every LocationChanged raised during the drag. The finally clause clears
                        // it even if DragMove throws.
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
                _mouseDown = false;
            }
            catch (Exception ex)
            {
            }
        }


    }
}
