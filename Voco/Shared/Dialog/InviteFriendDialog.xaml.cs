/*
 * Collects an invitation message. The send button stores the text box contents in sInviteText and
 * sets iRet to 0 before closing, so a caller that sees iRet still at -1 knows the window was
 * closed some other way.
 */
using System.Windows;

namespace Voco.Shared.Dialog
{
    public partial class InviteFriendDialog : UICore.SWWindow
    {
        /// <summary>
        /// Stays -1 unless the send button is clicked; nothing else in this class changes it.
        /// </summary>
        public int iRet { get; set; } = -1;
        public string sInviteText { get; set; } = "";

        public InviteFriendDialog()
        {
            InitializeComponent();
            this.Loaded += InviteFriendDialog_Loaded;
        }
        private void InviteFriendDialog_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                MinimizeButton.Visibility = Visibility.Collapsed;
                MaximizeButton.Visibility = Visibility.Collapsed;
                // 因为初始化时，Height是整数
                // 然后InitContentView方法中最后一步才是将Height设置为浮点数，因此主动改变Height以触发尺寸刷新，触发布局刷新
                // height 为default 会导致4k下奇怪的问题，这里先取当前height
                // https://learn.microsoft.com/en-us/dotnet/desktop/wpf/graphics-multimedia/wpf-graphics-rendering-optimization?view=netframeworkdesktop-4.8#output-depends-on-the-dpi-settings-of-the-system
                Height = Height - 1;
            }
            catch
            {
            }
        }

        private void FXTextButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                iRet = 0;
                sInviteText = tbMsg.Text;
                Close();
            }
            catch
            {
            }
        }
    }
}
