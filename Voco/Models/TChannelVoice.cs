using System;
using System.Collections.ObjectModel;
using System.Linq;
using LORREVIA;
using UICore;
using Voco.Shared.Audio;
using Voco.ViewModel;

namespace Voco.Models
{
    /// <summary>
    /// A voice channel: who is in it, and its temporary chat (not kept by the server). The user is
    /// in at most one voice channel at a time, held by VoiceServiceInstance.
    /// </summary>
    public class TChannelVoice : TMsgList
    {
        public static TVoiceService VoiceServiceInstance { get; } = new TVoiceService();

        private ObservableCollection<MediaUser> _vMediaUsers = new ObservableCollection<MediaUser>();
        public ObservableCollection<MediaUser> vMediaUsers
        {
            get => _vMediaUsers;
            set => SetProperty(ref _vMediaUsers, value);
        }

        public void AddUser(long uid, string nick, string avatar)
        {
            if (vMediaUsers.Any(x => x.lUid == uid))
                return;
            vMediaUsers.Add(new MediaUser() { lUid = uid, sNick = nick, sAvatar = avatar });
        }

        public void RemoveUser(long uid)
        {
            MediaUser user = vMediaUsers.FirstOrDefault(x => x.lUid == uid);
            if (user != null)
                vMediaUsers.Remove(user);
        }

        /// <summary>
        /// A temporary message of another user; the user's own are already shown by the view that
        /// sent them.
        /// </summary>
        public void AddMsg(TemporaryMessageNotice notice)
        {
            try
            {
                if (notice.tMsg.lSendUid == VoiceServiceInstance.vm?.lLoginUid || MapTextMsg.ContainsKey(notice.tMsg.lMsgId))
                    return;
                TRoomMsg msg = TRoomMsg.Make(notice.tMsg, notice.sNickname, notice.sAvatar, notice.tUserInfo);
                if (msg == null)
                    return;
                Append(msg);
            }
            catch { }
        }

        /// <summary>
        /// Joins the voice channel, switching from the one the user is in, and logs the audio
        /// engine into the session the server gives. Call on the UI thread.
        /// </summary>
        public static void JoinMediaChannel(MainVM vm, long roomid, long channelid)
        {
            try
            {
                TVoiceService voice = VoiceServiceInstance;
                if (voice.lVoiceRoomId == roomid && voice.lVoiceChannelId == channelid)
                    return;

                Action<int, string, long> onRsp = (iRetCode, sErrMsg, lSessionId) =>
                {
                    UIHelper.InvokeOnUIAsync(() =>
                    {
                        if (iRetCode != 0)
                        {
                            vm.MessageBox(sErrMsg, "提示");
                            return;
                        }
                        voice.lVoiceRoomId = roomid;
                        voice.lVoiceChannelId = channelid;
                        // The audio engine joins the voice session the server gave.
                        AudioService.Instance.LoginRoom(vm.lLoginUid, roomid, lSessionId);
                    });
                };
                if (voice.lVoiceChannelId != 0)
                {
                    vm.NetworkServer.SwitchMediaChannel(voice.lVoiceRoomId, voice.lVoiceChannelId, roomid, channelid, (rsp) =>
                    {
                        if (rsp != null)
                            onRsp(rsp.iRetCode, rsp.sErrMsg, rsp.lSessionId);
                    });
                }
                else
                {
                    vm.NetworkServer.JoinMediaChannel(roomid, channelid, (rsp) =>
                    {
                        if (rsp != null)
                            onRsp(rsp.iRetCode, rsp.sErrMsg, rsp.lSessionId);
                    });
                }
            }
            catch { }
        }

        /// <summary>
        /// Leaves the voice channel the user is in, on the server and in the audio engine. With
        /// bShowTip the user is told. Call on the UI thread.
        /// </summary>
        public static void ExitMediaChannel(MainVM vm, bool bShowTip)
        {
            try
            {
                TVoiceService voice = VoiceServiceInstance;
                if (voice.lVoiceChannelId == 0)
                    return;
                long roomid = voice.lVoiceRoomId;
                long channelid = voice.lVoiceChannelId;
                voice.lVoiceRoomId = 0;
                voice.lVoiceChannelId = 0;
                AudioService.Instance.LogoutRoom();
                vm.NetworkServer.ExitMediaChannel(roomid, channelid, (rsp) => { });

                // The server's exit notice does the same for everyone else.
                if (vm.DataVM.MapRoomData.TryGetValue(roomid, out TRoomData room) && room.MapChannel.TryGetValue(channelid, out TChannelData channel))
                {
                    channel.TCVoice?.RemoveUser(vm.lLoginUid);
                }
                if (bShowTip)
                {
                    vm.MessageBox("已退出语音频道", "提示");
                }
            }
            catch { }
        }
    }
}
