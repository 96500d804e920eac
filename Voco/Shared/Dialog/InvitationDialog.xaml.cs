/*
 * Shows an invitation link for a room and channel and lets the user copy it. On load it asks vm's
 * network server for a room ticket, and the callback builds the link from the ticket's share code
 * and writes it into CodeUrl on the UI thread. vm must be assigned before the window loads,
 * because a null vm skips the request and no link is fetched.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Voco.ViewModel;
using UICore;

namespace Voco.Shared.Dialog
{
    public partial class InvitationDialog : SWWindow
    {
        public MainVM vm { get; set; }
        public long lRoomId { get; set; }
        public long lChannelId { get; set; }

        public InvitationDialog(long roomId, long channelId)
        {
            InitializeComponent();
            lRoomId = roomId;
            lChannelId = channelId;
            this.Loaded += InvitationDialog_Loaded;
            this.KeyDown += InvitationDialog_KeyDown;
        }
        private void InvitationDialog_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                MinimizeButton.Visibility = Visibility.Collapsed;
                MaximizeButton.Visibility = Visibility.Collapsed;
                InitShare();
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
        private void InitShare()
        {
            try
            {
                // This try covers only issuing the request; if the callback runs after
                // GetRoomTicket returns, exceptions inside it are not caught here.
                vm?.NetworkServer.GetRoomTicket(lRoomId, lChannelId, (LORREVIA.GetRoomTicketRsp rsp) =>
                {
                    // A null response leaves CodeUrl unchanged.
                    if (rsp == null)
                        return;
                    var sShareUrl = "https://invite.example/plane/" + rsp.tTicketInfo.sShareCode;
                    // The text box is updated through InvokeOnUIAsync, so the write runs on the UI
                    // thread whichever thread delivers the response.
                    UIHelper.InvokeOnUIAsync(new Action(() =>
                    {
                        CodeUrl.Text = sShareUrl;
                    }));
                });
            }
            catch
            {
            }
        }
        private void InvitationDialog_KeyDown(object sender, KeyEventArgs e)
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

        protected override void OnCloseButtonClicked()
        {
            Close();
        }
        private void OnCopyClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Copies whatever CodeUrl holds, even before the ticket has arrived. The copy tip
                // is then shown, and nothing here hides it again.
                Clipboard.SetDataObject(CodeUrl.Text);
                TBCopyTip.Visibility = Visibility.Visible;
            }
            catch
            {
            }
        }
    }
}
