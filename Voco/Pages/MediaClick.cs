/*
 * Three chat views handle a click on a picture or video the same way: each hands its list's
 * messages and the clicked message, taken from the sender's DataContext, to
 * VideoThumeDialog.ShowMedia.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Voco.Models;
using Voco.Shared.Dialog;

namespace Voco.Pages.Room
{
    public partial class TextChatView
    {
        /// <summary>
        /// A click on a picture or video of the list opens the viewer on the list's pictures and
        /// videos, at the clicked one.
        /// </summary>
        private void OnClickMedia(object sender, MouseButtonEventArgs e)
        {
            // Any failure, such as a sender whose DataContext is not a TRoomMsg, is swallowed and
            // the click does nothing.
            try
            {
                // ShowMedia keeps only picture and video messages; a clicked message outside them
                // opens the viewer at index 0.
                VideoThumeDialog.ShowMedia((IEnumerable<TRoomMsg>)chatListBox.ItemsSource, (TRoomMsg)((FrameworkElement)sender).DataContext);
            }
            catch
            {
            }
        }
    }

    public partial class VoiceBaseChatView
    {
        private void OnClickMedia(object sender, MouseButtonEventArgs e)
        {
            try
            {
                VideoThumeDialog.ShowMedia((IEnumerable<TRoomMsg>)chatListBox.ItemsSource, (TRoomMsg)((FrameworkElement)sender).DataContext);
            }
            catch
            {
            }
        }
    }
}

namespace Voco.Pages.IM
{
    public partial class ChatView
    {
        private void OnClickMedia(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The private chat reads imChatListBox rather than chatListBox.
                VideoThumeDialog.ShowMedia((IEnumerable<TRoomMsg>)imChatListBox.ItemsSource, (TRoomMsg)((FrameworkElement)sender).DataContext);
            }
            catch
            {
            }
        }
    }
}
