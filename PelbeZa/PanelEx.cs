/*
 * A WinForms panel that paints its own single-colour border over its window frame, taking the
 * colour from a WPF brush. Setting BorderColorEx or BorderWidth invalidates the panel, and each
 * Paint event then draws the border through a device context for the whole window whenever
 * BorderStyle is FixedSingle.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Runtime.InteropServices;

namespace PelbeZa
{
    public class PanelEx : System.Windows.Forms.Panel
    {
        [DllImport("user32.dll")]
        private static extern IntPtr GetWindowDC(IntPtr hwnd);
        [DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);

        /// <summary>
        /// Defaults to a fully transparent brush with alpha 0, so the border draws nothing visible
        /// until a colour is set.
        /// </summary>
        private System.Windows.Media.Brush _borderColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0, 0, 0, 0));
        [System.ComponentModel.Description("组件的边框颜色。")]
        [System.ComponentModel.Category("Appearance")]
        public System.Windows.Media.Brush BorderColorEx
        {
            get
            {
                return _borderColor;
            }
            set
            {
                _borderColor = value;
                Invalidate();
            }
        }

        private int _borderWidth = 1;
        [System.ComponentModel.Description("组件的边框宽度。")]
        [System.ComponentModel.Category("Appearance")]
        public int BorderWidth
        {
            get
            {
                return _borderWidth;
            }
            set
            {
                _borderWidth = value;
                Invalidate();
            }
        }

        public PanelEx()
        {
            // Double buffering and UserPaint let the Paint handler draw the control, and
            // ResizeRedraw repaints the whole panel on resize so the border follows the new edges.
            this.SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, false);
            this.SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);

            this.Paint += PanelEx_Paint;
        }

        private void PanelEx_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // The border is drawn only for FixedSingle with a non-null brush; the brush is cast to
            // SolidColorBrush, so any other brush type throws here.
            if (this.BorderStyle == System.Windows.Forms.BorderStyle.FixedSingle
                && _borderColor != null)
            {
                // GetWindowDC covers the whole window, the non-client frame included, so the
                // rectangle from 0,0 to Width,Height lands on the outer edge where the FixedSingle
                // line sits.
                IntPtr dc = GetWindowDC(this.Handle);
                Graphics g = Graphics.FromHdc(dc);
                // The same colour, width and solid style are applied to all four sides.
                System.Windows.Forms.ControlPaint.DrawBorder(g, new Rectangle(0, 0, this.Width, this.Height),
                    System.Drawing.Color.FromArgb(((SolidColorBrush)_borderColor).Color.A,
                    ((SolidColorBrush)_borderColor).Color.R,
                    ((SolidColorBrush)_borderColor).Color.G,
                    ((SolidColorBrush)_borderColor).Color.B), _borderWidth, System.Windows.Forms.ButtonBorderStyle.Solid,
                    System.Drawing.Color.FromArgb(((SolidColorBrush)_borderColor).Color.A,
                    ((SolidColorBrush)_borderColor).Color.R,
                    ((SolidColorBrush)_borderColor).Color.G,
                    ((SolidColorBrush)_borderColor).Color.B), _borderWidth, System.Windows.Forms.ButtonBorderStyle.Solid,
                    System.Drawing.Color.FromArgb(((SolidColorBrush)_borderColor).Color.A,
                    ((SolidColorBrush)_borderColor).Color.R,
                    ((SolidColorBrush)_borderColor).Color.G,
                    ((SolidColorBrush)_borderColor).Color.B), _borderWidth, System.Windows.Forms.ButtonBorderStyle.Solid,
                    System.Drawing.Color.FromArgb(((SolidColorBrush)_borderColor).Color.A,
                    ((SolidColorBrush)_borderColor).Color.R,
                    ((SolidColorBrush)_borderColor).Color.G,
                    ((SolidColorBrush)_borderColor).Color.B), _borderWidth, System.Windows.Forms.ButtonBorderStyle.Solid);
                // The Graphics that wraps the DC is disposed before ReleaseDC hands the DC back.
                g.Dispose();
                ReleaseDC(this.Handle, dc);
            }
        }
    }
}
