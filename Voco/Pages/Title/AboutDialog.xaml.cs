/*
 * Window that, once loaded, hides its minimize and maximize buttons and shows the executing
 * assembly's version prefixed with "V"; any error during that setup is swallowed, which leaves the
 * dialog as its XAML lays it out.
 */
using System;
using System.Reflection;
using System.Windows;

namespace Voco.Pages.Title
{
    /// <summary>
    /// Interaction logic for AboutDialog.xaml
    /// </summary>
    public partial class AboutDialog : UICore.SWWindow
    {
        public AboutDialog()
        {
            InitializeComponent();
            Loaded += AboutDialog_Loaded;
        }

        private void AboutDialog_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.MinimizeButton.Visibility = Visibility.Collapsed;
                this.MaximizeButton.Visibility = Visibility.Collapsed;

                string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                VersionTextBlock.Text = string.Format("V{0}", version);
            }
            catch
            {
            }
        }
    }
}
