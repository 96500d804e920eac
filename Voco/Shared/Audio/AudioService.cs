/*
 * Hosts a named pipe for a separate audio executable, launches that executable with encoded start
 * arguments, and exchanges Wup-encoded messages with it. Outgoing commands are wrapped as an
 * AudioMsg inside a PrimaryProtocol envelope and pushed through the pipe; these cover room login
 * and logout, volume, microphone and audio-processing switches. Incoming audio packets are
 * unwrapped the same way, turned into AudioState values and raised through ActAudioStateChanged.
 * The latest room login is remembered and resent whenever the client connects, and a dropped pipe
 * relaunches the executable for the first two disconnects only. Init creates the pipe server that
 * every send uses, so it has to run before the other calls; errors are swallowed throughout.
 */
using FXPipeWrapper;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DalraTra.Pipe;
using DalraTra.Pipe.Audio;
using Wup;

namespace Voco.Shared.Audio
{
    public class AudioService
    {
        /// <summary>
        /// Built on the first read of Instance with the public parameterless constructor; Lazy's
        /// default mode lets only one thread create it.
        /// </summary>
        private static Lazy<AudioService> lazyInstance = new Lazy<AudioService>();

        public static AudioService Instance
        {
            get
            {
                return lazyInstance.Value;
            }
        }

        /// <summary>
        /// Login progress codes numbered from 0 in declaration order and compared against
        /// CommonStruct.iData of kLoginState messages; only TYPE_LOGIN_SUCCESS (8) and
        /// TYPE_LOGIN_REJECT (9) lead to a forwarded state.
        /// </summary>
        internal enum AudioLoginStatusType
        {
            TYPE_GETMP = 0,
            TYPE_NORESOURCES,
            TYPE_GETMP_NOMATCHING,
            TYPE_GETMP_SUCCESS,
            TYPE_CONNECT,
            TYPE_CONNECTED,
            TYPE_RECONNECT,
            TYPE_LOGIN,
            TYPE_LOGIN_SUCCESS,
            TYPE_LOGIN_REJECT,
            TYPE_LOGOUT,
            TYPE_TIMEOUT
        }

        /// <summary>
        /// Current process id; it appears both in the pipe name and in StartArgs.lProcessId of the
        /// launched executable, and Init reads it again.
        /// </summary>
        private long processId;
        /// <summary>
        /// Chooses the iAppId that LoginRoom sends: 131 when true and 132 when false. It stays true
        /// until Init sets it.
        /// </summary>
        private bool bTestEnv = true;
        private string sGuid = "";

        public AudioService()
        {
            processId = Process.GetCurrentProcess().Id;
        }

        /// <summary>
        /// Created in Init and null before it; Send2Client uses it without a null check, so a send
        /// before Init throws inside its try and is dropped.
        /// </summary>
        private NamedPipeServer pipeServer = null;
        /// <summary>
        /// Set by the connect and disconnect handlers under objLock; LoginRoom checks it, while
        /// SendCommonData and LogoutRoom send regardless.
        /// </summary>
        private bool bPipeConnected = false;
        /// <summary>
        /// Guards bPipeConnected, lastMsg and the disconnect counter between the pipe callbacks and
        /// the public calls.
        /// </summary>
        private object objLock = new object();
        /// <summary>
        /// Subscribers receive one AudioState per handled audio message; having no subscriber is
        /// allowed.
        /// </summary>
        public Action<AudioState> ActAudioStateChanged;
        /// <summary>
        /// Last LoginRoom payload. It is kept even while the pipe is down so that it goes out on
        /// the next connect, and LogoutRoom clears it so that a reconnect does not rejoin.
        /// </summary>
        private LoginRoom lastMsg = null;
        /// <summary>
        /// Counts pipe disconnects over the service's lifetime; nothing resets it, so the relaunch
        /// limit does not start over.
        /// </summary>
        private int iPiepErrorTime = 0;

        /// <summary>
        /// Builds the pipe name from the process id, so process 1234 listens on
        /// "VocoAudioService1234". The three handlers are attached before Start so that they are in
        /// place for the first connect or message.
        /// </summary>
        public void Init(string guid, bool bIsTestEnv)
        {
            try
            {
                processId = Process.GetCurrentProcess().Id;
                sGuid = guid;
                bTestEnv = bIsTestEnv;

                pipeServer = new NamedPipeServer($"VocoAudioService{processId}");

                pipeServer.ClientConnected += PipeServer_ClientConnected;
                pipeServer.ClientDisconnected += PipeServer_ClientDisconnected;
                pipeServer.ServerMessage += PipeServer_ServerMessage;

                pipeServer.Start();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Launches the audio executable; RunExe already logs its own start failures.
        /// </summary>
        public void StarProcess()
        {
            try
            {
                RunExe();
            }
            catch
            {

            }
        }

        private void PipeServer_ServerMessage(object sender, DataArgs e)
        {
            try
            {
                // The outer envelope is decoded first, and a null result is ignored.
                PrimaryProtocol data = WupHelper.ByteToResp<PrimaryProtocol>(e.byteBuf);
                if (data == null)
                {
                    return;
                }

                // Only audio packets whose sSecPck holds the full type name of AudioMsg are
                // handled, which is the same name Send2Client writes with GetType().ToString();
                // every other packet is ignored.
                if (data.iUrl == (int)PrimaryPackType.kSecPackTypeAudio && data.sSecPck == typeof(AudioMsg).ToString())
                {
                    HandleAudioMsg(data);
                }
            }
            catch (Exception)
            {
            }
        }

        private void HandleAudioMsg(PrimaryProtocol primary)
        {
            try
            {
                // The envelope's vData holds a second Wup-encoded AudioMsg, and its own vData is
                // decoded per message type below.
                var msg = WupHelper.ByteToResp<AudioMsg>(primary.vData.ToArray());

                // Created before the switch, so a message type not listed below still reaches
                // ActAudioStateChanged with its properties unset.
                var state = new AudioState();

                var msgType = (ClientMsgType)msg.iMsgType;
                switch (msgType)
                {
                    case ClientMsgType.kLoginState:
                        {
                            var data = WupHelper.ByteToResp<CommonStruct>(msg.vData.ToArray());

                            // Every login-state notice is logged, but only success and reject are
                            // forwarded: iData 8 becomes kInitOk, while iData 7 is logged and then
                            // dropped by the return below.
                            bool bForwardMsg = false;
                            switch (data.iData)
                            {
                                case (int)AudioLoginStatusType.TYPE_LOGIN_SUCCESS:
                                    {
                                        state.state = StateType.kInitOk;
                                        bForwardMsg = true;
                                    }
                                    break;
                                case (int)AudioLoginStatusType.TYPE_LOGIN_REJECT:
                                    {
                                        state.state = StateType.kInitFailed;
                                        bForwardMsg = true;
                                    }
                                    break;
                            }

                            string szMsg = string.Format("recv login state notice, state:{0}", data.iData);
                            Voco.Shared.Log.Utils.Info("AudioSDK", szMsg, 2);

                            if (!bForwardMsg) return;
                        }
                        break;
                    case ClientMsgType.kMicVolume:
                        {
                            // The raw integer from CommonStruct is boxed into AudioState.data, as
                            // it is for link statistics.
                            var data = WupHelper.ByteToResp<CommonStruct>(msg.vData.ToArray());
                            state.state = StateType.KVolume;
                            state.data = data.iData;
                        }
                        break;
                    case ClientMsgType.kLinkStatics:
                        {
                            var data = WupHelper.ByteToResp<CommonStruct>(msg.vData.ToArray());
                            state.state = StateType.kLinkStatics;
                            state.data = data.iData;
                        }
                        break;
                }

                ActAudioStateChanged?.Invoke(state);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The flag and the counter change under the lock. The first and second disconnects
        /// (counter 1 and 2) relaunch the executable, and the third and later ones are only logged.
        /// </summary>
        private void PipeServer_ClientDisconnected(object sender, EventArgs e)
        {
            try
            {
                lock (this.objLock)
                {
                    bPipeConnected = false;

                    Log.Utils.Error("Audio", "pipe disconnected!", 2);
                    iPiepErrorTime++;
                }

                if (iPiepErrorTime <= 2)
                {
                    RunExe();
                }
                else
                {
                    Log.Utils.Error("Audio", "pipe disconnected too many time!", 2);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// On every connect, including one after a relaunch, the remembered login is encoded again
        /// and sent so that the client rejoins the same room. The lock keeps LoginRoom or
        /// LogoutRoom from replacing or clearing lastMsg between the check and the send.
        /// </summary>
        private void PipeServer_ClientConnected(object sender, EventArgs e)
        {
            try
            {
                lock (this.objLock)
                {
                    bPipeConnected = true;

                    if (lastMsg != null)
                    {
                        var msg = new AudioMsg()
                        {
                            iMsgType = (int)ServiceMsgType.kLoginRoom,
                            vData = WupHelper.RespToBytes(lastMsg).ToList()
                        };
                        Send2Client(msg, PrimaryPackType.kSecPackTypeAudio);

                        string szMsg = string.Format("resend login room msg, room id:{0}, session id:{1}", lastMsg.lRoomid, lastMsg.lSessionid);
                        Voco.Shared.Log.Utils.Info("Audio", szMsg, 2);
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// The executable is expected beside the current process's main module. The start arguments
        /// are Wup-encoded to Base64 and passed as the whole command line, and the SDK log folder
        /// is VocoPc\Log under the roaming application-data folder. Any exception is logged and not
        /// rethrown.
        /// </summary>
        private void RunExe()
        {
            try
            {
                string fileName = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
                fileName = Path.Combine(fileName, "VocoAudio.exe");

                string path = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"VocoPc\Log");

                var value = WupHelper.RspToBase64(new StartArgs()
                {
                    lProcessId = processId,
                    sGuid = sGuid,
                    sSdkLogPath = path,
                    iUploadDump = 1,
                    sModuleLogPath = Voco.Shared.Log.Utils.getLogPath()
                });

                var process = Process.Start(new ProcessStartInfo()
                {
                    FileName = fileName,
                    UseShellExecute = false,
                    Arguments = value
                });

                // Process.Start can return null; in that case nothing is logged.
                if (process != null)
                {
                    string szMsg = string.Format("start exe , id: {0}", process.Id);
                    Voco.Shared.Log.Utils.Info("AudioSDK", szMsg, 2);
                }
            }
            catch (Exception e)
            {
                Voco.Shared.Log.Utils.Info("AudioSDK", "start exe error! msg:" + e.Message.ToString(), 2);
            }
        }

        /// <summary>
        /// Encodes the payload, then wraps it with the pack type and the payload's runtime type
        /// name. The receiver uses these to pick a decoder, the same way PipeServer_ServerMessage
        /// does here. Push errors are swallowed, so a failed send leaves no trace.
        /// </summary>
        private void Send2Client(Wup.Jce.JceStruct jce, PrimaryPackType packType)
        {
            try
            {
                byte[] byteData = WupHelper.RespToBytes(new PrimaryProtocol()
                {
                    iUrl = (int)packType,
                    sSecPck = jce.GetType().ToString(),
                    vData = WupHelper.RespToBytes(jce).ToList()
                });

                pipeServer.PushMessage(ref byteData);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Always records the login as lastMsg, even while the pipe is down. In that case the log
        /// says the call is ignored, yet PipeServer_ClientConnected sends the stored login on the
        /// next connect. Everything runs under the lock, so the connect handler sees lastMsg and
        /// the flag in step.
        /// </summary>
        public void LoginRoom(long userId, long roomId, long sessionId)
        {
            try
            {
                lock (this.objLock)
                {
                    var data = new LoginRoom()
                    {
                        lUid = userId,
                        lRoomid = roomId,
                        lSessionid = sessionId,
                        iAppId = bTestEnv ? 131 : 132
                    };

                    var szUserMsg = string.Format("bTestEnv={0},iAppId={1}", bTestEnv, data.iAppId);
                    Voco.Shared.Log.Utils.Info("AudioSDK", szUserMsg, 2);

                    var msg = new AudioMsg()
                    {
                        iMsgType = (int)ServiceMsgType.kLoginRoom,
                        vData = WupHelper.RespToBytes(data).ToList()
                    };

                    lastMsg = data;

                    if (bPipeConnected)
                    {
                        Send2Client(msg, PrimaryPackType.kSecPackTypeAudio);
                    }
                    else
                    {
                        string szMsg = string.Format("pipe is not connect ignore! room id:{0}, session id:{1}", data.lRoomid, data.lSessionid);
                        Voco.Shared.Log.Utils.Info("AudioSDK", szMsg, 2);
                    }
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Clears the stored login under the lock, then sends kLogoutRoom with no payload outside
        /// the lock and without checking the connection flag.
        /// </summary>
        public void LogoutRoom()
        {
            try
            {
                lock (this.objLock)
                {
                    lastMsg = null;
                }

                var msg = new AudioMsg()
                {
                    iMsgType = (int)ServiceMsgType.kLogoutRoom
                };

                Send2Client(msg, PrimaryPackType.kSecPackTypeAudio);
            }
            catch
            {
            }
        }

        public void SetVolume(int volume)
        {
            SendCommonData(ServiceMsgType.kSetVolume, volume);
        }

        public void SetMicVolume(int volume)
        {
            SendCommonData(ServiceMsgType.kSetMicVolume, volume);
        }

        /// <summary>
        /// true is sent as 1 and false as 0; the switches below use the same mapping.
        /// </summary>
        public void EnabledAutoGain(bool enabled)
        {
            SendCommonData(ServiceMsgType.kSetAutoGain, Convert.ToInt32(enabled));
        }

        public void EnabledDeNoise(bool enabled)
        {
            SendCommonData(ServiceMsgType.kSetDenoise, Convert.ToInt32(enabled));
        }

        public void EnabledEchoCancellation(bool enabled)
        {
            SendCommonData(ServiceMsgType.kSetEchoCancellation, Convert.ToInt32(enabled));
        }

        public void OpenMic(bool enabled)
        {
            SendCommonData(ServiceMsgType.kOpenMic, Convert.ToInt32(enabled));
        }

        public void MuteMic(bool enabled)
        {
            SendCommonData(ServiceMsgType.kMuteMic, Convert.ToInt32(enabled));
        }

        /// <summary>
        /// Wraps one integer in a CommonStruct inside an AudioMsg. Unlike LoginRoom it neither
        /// takes the lock nor checks the connection, and the value is not replayed after a
        /// reconnect.
        /// </summary>
        void SendCommonData(ServiceMsgType type, int data)
        {
            try
            {
                var jce = new CommonStruct()
                {
                    iData = data
                };

                var msg = new AudioMsg()
                {
                    iMsgType = (int)type,
                    vData = WupHelper.RespToBytes(jce).ToList()
                };

                Send2Client(msg, PrimaryPackType.kSecPackTypeAudio);
            }
            catch (Exception)
            {
            }
        }
    }
}
