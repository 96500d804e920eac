using UICore;
using Voco.Shared.Audio;
using Voco.ViewModel;

namespace Voco.Models
{
    /// <summary>
    /// The user's voice session: the voice channel joined (0 when none) and the settings of the
    /// audio engine (Shared/Audio/AudioService).
    /// </summary>
    public class TVoiceService : ViewModelBase
    {
        internal MainVM vm;

        private long _lVoiceRoomId;
        public long lVoiceRoomId { get => _lVoiceRoomId; set => SetProperty(ref _lVoiceRoomId, value); }
        private long _lVoiceChannelId;
        public long lVoiceChannelId { get => _lVoiceChannelId; set => SetProperty(ref _lVoiceChannelId, value); }

        /// <summary>
        /// Free speech: the mic buttons open and close the mic (the other mode is push-to-talk).
        /// </summary>
        private bool _bFreeSpeak = true;
        public bool bFreeSpeak { get => _bFreeSpeak; set => SetProperty(ref _bFreeSpeak, value); }

        /// <summary>
        /// Starts the audio engine for this client.
        /// </summary>
        public void Init(MainVM m)
        {
            vm = m;
            AudioService.Instance.Init(vm.NetworkServer.UserId.sGuid, vm.bIsDevEnv);
            AudioService.Instance.StarProcess();
        }

        public void SetVolume(int volume)
        {
            AudioService.Instance.SetVolume(volume);
        }

        public void MuteMic(bool bMute)
        {
            AudioService.Instance.MuteMic(bMute);
        }

        public void SetEchoCancel(bool enabled)
        {
            AudioService.Instance.EnabledEchoCancellation(enabled);
        }

        public void SetAutoGain(bool enabled)
        {
            AudioService.Instance.EnabledAutoGain(enabled);
        }

        public void SetDeNoise(bool enabled)
        {
            AudioService.Instance.EnabledDeNoise(enabled);
        }
    }
}
