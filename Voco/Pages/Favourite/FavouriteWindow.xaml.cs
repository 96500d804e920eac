/*
 * A window that shows the favorites with the shared MainVM as its DataContext and closes when
 * Escape is pressed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using UICore;
using Voco.ViewModel;

namespace Voco.Pages.Favourite
{
    public partial class FavouriteWindow : SWWindow
    {
        private MainVM mainVm;

        public FavouriteWindow( MainVM mainvm)
        {
            InitializeComponent();

            this.mainVm = mainvm;
            this.DataContext = mainVm;
            // Shrinks the window height by one unit once it has loaded. Any failure here is
            // ignored.
            this.Loaded += (s, e) => { try { Height = Height - 1; } catch (Exception) { } };
        }

        private void SWWindow_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Only the Escape key is handled. All other keys pass through untouched.
                if( Key.Escape == e.Key)
                {
                    this.Close();
                }
            }
            catch {; }
        }
    }
}
