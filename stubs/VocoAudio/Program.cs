// A stand-in for the audio engine VocoAudio.exe (the voice device: capture, playback and the voice link),
// started by Voco's Shared/Audio/AudioService with one argument, the Base64 JCE StartArgs. It connects
// to the client's pipe VocoAudioService{lProcessId}, keeps the room and the settings it is sent, and answers
// as the engine does: login states for a room login or logout, the mic level when the mic changes. No
// sound is captured or played. It exits when the pipe closes (or no client pipe answers).
using System;
using System.Linq;
using System.Threading;
using DalraTra.Pipe;
using DalraTra.Pipe.Audio;
using EvneVik.WebView.Pipe;
using Wup;

namespace VocoAudio
{
    public static class Program
    {
        // The login states AudioService numbers (its AudioLoginStatusType).
        private const int TYPE_LOGIN = 7;
        private const int TYPE_LOGIN_SUCCESS = 8;
        private const int TYPE_LOGIN_REJECT = 9;
        private const int TYPE_LOGOUT = 10;

        private static ClientPipe pipe;
        private static LoginRoom room;
        private static int iVolume = 100;
        private static int iMicVolume = 100;
        private static bool bMicOpen;
        private static bool bAutoGain, bDenoise, bEchoCancellation;

        public static int Main(string[] args)
        {
            StartArgs start = args.Length > 0 ? WupHelper.ByteToResp<StartArgs>(System.Convert.FromBase64String(args[0])) : null;
            if (start == null)
            {
                Console.Error.WriteLine("usage: VocoAudio <Base64 StartArgs>");
                return 1;
            }
            string sPipeName = $"VocoAudioService{start.lProcessId}";
            Log($"start, pipe={sPipeName} guid={start.sGuid}");

            var closed = new ManualResetEventSlim();
            pipe = new ClientPipe(".", sPipeName);
            pipe.EventPipeConnect += (s, e) => Log("pipe connected");
            pipe.EventDataReceived += (s, data) => OnPacket(data);
            pipe.EventPipeClosed += (s, e) => closed.Set();
            pipe.Connect();
            closed.Wait();
            Log("pipe closed, exit");
            return 0;
        }

        private static void OnPacket(byte[] data)
        {
            PrimaryProtocol primary = WupHelper.ByteToResp<PrimaryProtocol>(data);
            if (primary == null || primary.iUrl != (int)PrimaryPackType.kSecPackTypeAudio || primary.sSecPck != typeof(AudioMsg).ToString())
            {
                return;
            }
            AudioMsg msg = WupHelper.ByteToResp<AudioMsg>(primary.vData?.ToArray() ?? new byte[0]);
            if (msg == null)
            {
                return;
            }
            byte[] body = msg.vData?.ToArray() ?? new byte[0];
            int iData = WupHelper.ByteToResp<CommonStruct>(body)?.iData ?? 0;
            switch ((ServiceMsgType)msg.iMsgType)
            {
                case ServiceMsgType.kLoginRoom:
                    {
                        room = WupHelper.ByteToResp<LoginRoom>(body);
                        Log($"login room uid={room?.lUid} room={room?.lRoomid} session={room?.lSessionid} app={room?.iAppId}");
                        SendState(ClientMsgType.kLoginState, TYPE_LOGIN);
                        // A login names a user and a room; without both there is nothing to join.
                        if (room == null || room.lUid == 0 || room.lRoomid == 0)
                        {
                            room = null;
                            SendState(ClientMsgType.kLoginState, TYPE_LOGIN_REJECT);
                        }
                        else
                        {
                            SendState(ClientMsgType.kLoginState, TYPE_LOGIN_SUCCESS);
                        }
                    }
                    break;
                case ServiceMsgType.kLogoutRoom:
                    room = null;
                    SendState(ClientMsgType.kLoginState, TYPE_LOGOUT);
                    break;
                case ServiceMsgType.kSetVolume:
                    iVolume = iData;
                    break;
                case ServiceMsgType.kSetMicVolume:
                    iMicVolume = iData;
                    SendMicLevel();
                    break;
                case ServiceMsgType.kOpenMic:
                    bMicOpen = iData != 0;
                    SendMicLevel();
                    break;
                case ServiceMsgType.kMuteMic:
                    // The client sends MuteMic(true) to open the mic and MuteMic(false) to close it.
                    bMicOpen = iData != 0;
                    SendMicLevel();
                    break;
                case ServiceMsgType.kSetAutoGain:
                    bAutoGain = iData != 0;
                    break;
                case ServiceMsgType.kSetDenoise:
                    bDenoise = iData != 0;
                    break;
                case ServiceMsgType.kSetEchoCancellation:
                    bEchoCancellation = iData != 0;
                    break;
            }
            Log($"msg {(ServiceMsgType)msg.iMsgType} data={iData} volume={iVolume} mic={iMicVolume} open={bMicOpen} gain={bAutoGain} denoise={bDenoise} echo={bEchoCancellation}");
        }

        /// <summary>
        /// The mic's level as the engine applies it: 0 while the mic is closed.
        /// </summary>
        private static void SendMicLevel()
        {
            SendState(ClientMsgType.kMicVolume, bMicOpen ? iMicVolume : 0);
        }

        private static void SendState(ClientMsgType type, int iData)
        {
            var msg = new AudioMsg
            {
                iMsgType = (int)type,
                vData = new CommonStruct { iData = iData }.RespToBytes().ToList()
            };
            byte[] data = new PrimaryProtocol
            {
                iUrl = (int)PrimaryPackType.kSecPackTypeAudio,
                sSecPck = typeof(AudioMsg).ToString(),
                vData = msg.RespToBytes().ToList()
            }.RespToBytes();
            pipe.Send(data);
        }

        private static void Log(string s)
        {
            Console.WriteLine($"{DateTime.Now:HH:mm:ss.fff} [VocoAudio] {s}");
        }
    }
}
