/*
 * Collects report text. Confirming copies TBContent into sReportText and closes, while Escape
 * closes with sReportText still empty, so an empty result can mean either a cancellation or an
 * empty submission.
 */
using System.Windows;
using System.Windows.Input;

namespace Voco.Shared.Dialog
{
    public partial class ReportDialog : UICore.SWWindow
    {
        public string sReportText { get; set; } = "";

        public ReportDialog()
        {
            InitializeComponent();
            this.Loaded += ReportDialog_Loaded;
        }
        private void ReportDialog_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                MaximizeButton.Visibility = Visibility.Collapsed;
                MinimizeButton.Visibility = Visibility.Collapsed;
            }
            catch
            {
            }
            // 因为初始化时，Height是整数
            // 然后InitContentView方法中最后一步才是将Height设置为浮点数，因此主动改变Height以触发尺寸刷新，触发布局刷新
            // height 为default 会导致4k下奇怪的问题，这里先取当前height
            // https://learn.microsoft.com/en-us/dotnet/desktop/wpf/graphics-multimedia/wpf-graphics-rendering-optimization?view=netframeworkdesktop-4.8#output-depends-on-the-dpi-settings-of-the-system
            Height = Height - 1;
        }
        private void Confirm_Clicked(object sender, RoutedEventArgs e)
        {
            // Makes no length or emptiness check; whatever is typed is returned.
            sReportText = TBContent.Text;
            Close();
        }
        private void SWWindow_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if(e.Key == Key.Escape)
                {
                    Close();
                }
            }
            catch
            {
            }
        }
    }
}
