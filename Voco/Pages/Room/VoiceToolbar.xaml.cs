/*
 * Handles the toolbar of the voice channel the user is connected to. It can leave the channel,
 * open the volume, speaking and settings popups, toggle the microphone, set audio processing and
 * jump back to the voice channel's page. Handlers work through the MainVM taken from DataContext
 * on Loaded, mostly via DataVM.VoiceService, and most log a click with ReportEvent. The voice
 * session (room, channel, free-speak mode) lives in VoiceService, while the page on screen is
 * DataVM.CurRoom. Leaving and jumping compare the two.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Voco.Models;
using Voco.ViewModel;

namespace Voco.Pages.Room
{
    /// <summary>
    /// VoiceToolbar.xaml 的交互逻辑
    /// </summary>
    public partial class VoiceToolbar : UserControl
    {
        /// <summary>
        /// Set on Loaded; handlers that test it do nothing while it is null.
        /// </summary>
        private MainVM vm = null;
        public VoiceToolbar()
        {
            InitializeComponent();

            this.Loaded += VoiceToolbar_Loaded;
        }

        private void VoiceToolbar_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.vm = (MainVM)this.DataContext;
            }
            catch { }
        }

        private void OnExitVoiceChannel(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.vm == null)
                {
                    return;
                }

                // When the channel on screen is the voice channel being left, the view is reset to
                // an empty channel with id 0 so it no longer shows that channel.
                if (this.vm.DataVM.CurRoom.lCurChannelId == this.vm.DataVM.VoiceService.lVoiceChannelId)
                {
                    this.vm.DataVM.CurRoom.CurChannel = new TChannelData();
                    this.vm.DataVM.CurRoom.lCurChannelId = 0;
                }

                TChannelVoice.ExitMediaChannel(this.vm, false);

                this.vm.ReportEvent("usr/click/room_voice_end", "点击房间/语音子频道/结束");
            }
            catch { }
        }

        private void OnShowVoiceSetting(object sender, RoutedEventArgs e)
        {
            try
            {
                // The popup opens at the clicked button; a sender that is not a Button leaves it
                // closed, but the click is still logged.
                if (sender is Button b)
                {
                    this.VoicePopup.PlacementTarget = b;
                    this.VoicePopup.IsOpen = true;
                }

                this.vm.ReportEvent("usr/click/room_voice_sound", "点击房间/语音频道/声音");
            }
            catch { }
        }

        private void VolumeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                if (this.vm != null)
                {
                    // The slider value is truncated to an int, so 49.8 becomes 49.
                    this.vm.DataVM.VoiceService.SetVolume((int)e.NewValue);
                }
            }
            catch { }
        }

        private void OnShowSpeakSetting(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender is Button b)
                {
                    // Anchors the speaking popup at the button that was clicked.
                    this.SpeakPopup.PlacementTarget = b;
                    this.SpeakPopup.IsOpen = true;
                }

                this.vm.ReportEvent("usr/click/room_voice_speak", "点击房间/语音频道/自由发言");
            }
            catch { }
        }

        private void OnOpenMaiClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The microphone changes only in free-speak mode. This handler passes true to
                // MuteMic and OnCloseMaiClick passes false; both log the same event.
                if (this.vm != null && this.vm.DataVM.VoiceService.bFreeSpeak)
                {
                    this.vm.DataVM.VoiceService.MuteMic(true);
                }

                this.vm.ReportEvent("usr/click/room_voice_micr", "点击房间/语音频道/麦克");
            }
            catch (Exception err)
            {

            }
        }

        private void OnCloseMaiClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.vm != null && this.vm.DataVM.VoiceService.bFreeSpeak)
                {
                    this.vm.DataVM.VoiceService.MuteMic(false);
                }

                this.vm.ReportEvent("usr/click/room_voice_micr", "点击房间/语音频道/麦克");
            }
            catch (Exception err)
            {

            }
        }

        private void OnShowSetting(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender is Button b)
                {
                    this.SettingPopup.PlacementTarget = b;
                    // Anchors the settings popup at the button that was clicked.
                    this.SettingPopup.IsOpen = true;
                }

                this.vm.ReportEvent("usr/click/room_voice_set", "点击房间/语音频道/设置");
            }
            catch { }
        }

        private void EchoCancel_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.vm == null)
                {
                    return;
                }
                CheckBox btn = (CheckBox)sender;
                // An indeterminate (null) state counts as false, so echo cancelling is turned off.
                bool bIsChecked = btn.IsChecked.GetValueOrDefault();
                this.vm.DataVM.VoiceService.SetEchoCancel(bIsChecked);
            }
            catch { }
        }

        private void AutoGain_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.vm == null)
                {
                    return;
                }
                CheckBox btn = (CheckBox)sender;
                bool bIsChecked = btn.IsChecked.GetValueOrDefault();
                this.vm.DataVM.VoiceService.SetAutoGain(bIsChecked);
            }
            catch { }
        }

        private void DeNoise_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.vm == null)
                {
                    return;
                }
                CheckBox btn = (CheckBox)sender;
                bool bIsChecked = btn.IsChecked.GetValueOrDefault();
                this.vm.DataVM.VoiceService.SetDeNoise(bIsChecked);
            }
            catch { }
        }

        /// <summary>
        /// Brings the screen back to the active voice channel. A zero room or channel id means no
        /// voice session, and nothing happens. In the same room it jumps only when another channel
        /// is shown. For a room cached in MapRoomData it enters with the cached data; otherwise it
        /// fetches the room's base info first. In both other-room cases the final jump targets the
        /// voice channel, not the room's default.
        /// </summary>
        private void OnJumpVoiceChannel(object sender, MouseButtonEventArgs e)
        {
            try
            {
                long lRoomId = this.vm.DataVM.VoiceService.lVoiceRoomId;
                long lChannelId = this.vm.DataVM.VoiceService.lVoiceChannelId;
                if (lChannelId == 0 || lRoomId == 0)
                {
                    return;
                }

                if (lRoomId == this.vm.DataVM.CurRoom.lRoomId)
                {
                    if (this.vm.DataVM.CurRoom.CurChannel.lChannelId != lChannelId)
                    {
                        this.vm.DataVM.JumpRoomChannel(lChannelId);
                    }
                }
                else
                {
                    if (this.vm.DataVM.MapRoomData.ContainsKey(lRoomId))
                    {
                        var room = this.vm.DataVM.MapRoomData[lRoomId];
                        // Entering opens the room's default channel; the jump after it moves on to
                        // the voice channel.
                        this.vm.DataVM.EnterRoom(
                                                    room.lRoomId,
                                                    room.sRoomName,
                                                    room.sRoomImage,
                                                    room.sRoomBackImage,
                                                    room.lDefaultChannel,
                                                    room.lRoomUid,
                                                    room.lRoomTag);

                        this.vm.DataVM.JumpRoomChannel(lChannelId);
                    }
                    else
                    {
                        // The callback runs off the UI thread: the room is entered on it. A null
                        // response leaves the page unchanged.
                        this.vm.NetworkServer.GetRoomBaseInfo(lRoomId, (rsp) =>
                        {
                            if (rsp == null)
                            {
                                return;
                            }

                            String sRoomName = rsp.tInfo.sRoomName;
                            String sRoomImg = rsp.tInfo.sRoomImage;
                            Int64 lDefaultChannelId = rsp.tInfo.lDefaultChannelId;

                            this.Dispatcher.InvokeAsync(() =>
                            {
                            // Background, owner uid and label type all come from the server reply.
                            this.vm.DataVM.EnterRoom(lRoomId, sRoomName, sRoomImg, rsp.tInfo.sBackgroundImage, lDefaultChannelId, rsp.tInfo.lOwnerUid, rsp.tInfo.tLabel.iType);

                            this.vm.DataVM.JumpRoomChannel(lChannelId);
                            });
                        });
                    }
                }
            }
            catch { }
        }
    }
}
