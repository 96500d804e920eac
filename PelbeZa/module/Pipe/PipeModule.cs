using System;
using System.Runtime.CompilerServices;
using EvneVik.WebView.Pipe;
using Wup;

namespace PelbeZa.module.Pipe
{
    /// <summary>
    /// The pipe to the program that started the viewer (StartupEx.sPipeName), a ClientPipe: each
    /// message either way is a JCE PlayerCommand after its length (4 bytes, little-endian); commandId
    /// is a ModuleCommand and sCommand the Base64 JCE of ChangePlayStatu or PlayFiles.
    /// </summary>
    public class PipeModule
    {
        private static readonly Lazy<PipeModule> lazy = new Lazy<PipeModule>(() => new PipeModule());
        public static PipeModule Instance => lazy.Value;

        private ClientPipe pipe = null;

        /// <summary>
        /// Connects on the pipe's background thread, which then handles the commands that arrive until
        /// the pipe closes.
        /// </summary>
        public void Connect(string sPipeName)
        {
            if (string.IsNullOrEmpty(sPipeName))
            {
                return;
            }
            var client = new ClientPipe(".", sPipeName);
            client.EventPipeConnect += (s, e) =>
            {
                pipe = client;
                Lorrevia.Shared.Log.Utils.Info("Pipe", "connected " + sPipeName);
                // Tells the other side what is shown now.
                SendStatu(PlayerModule.Instance.CurrentItem?.Media?.sUrl, (PlayStatu)PlayerModule.Instance.Statu);
            };
            client.EventDataReceived += (s, body) => OnCommand(WupHelper.ByteToResp<PlayerCommand>(body));
            client.EventPipeClosed += (s, e) => Close();
            client.Connect();
        }

        private void OnCommand(PlayerCommand command)
        {
            if (command == null)
            {
                return;
            }
            switch ((ModuleCommand)command.commandId)
            {
                case ModuleCommand.Command_ChangePlayStatu:
                    {
                        var statu = WupHelper.ByteToResp<ChangePlayStatu>(System.Convert.FromBase64String(command.sCommand));
                        if (statu != null)
                        {
                            PlayerModule.Instance.ChangeStatu(statu.sUrl, (PlayStatu)statu.statu);
                        }
                    }
                    break;
                case ModuleCommand.Command_Play_Files:
                    {
                        var files = WupHelper.ByteToResp<PlayFiles>(System.Convert.FromBase64String(command.sCommand));
                        if (files != null)
                        {
                            PlayerModule.Instance.SetPlayList(files.vPlayFile, files.isAddToList == 1);
                            ShowWindow();
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Kept apart so that handling commands does not load the window types until a window is shown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShowWindow()
        {
            MainWindow.SetWindowToForegroundWithAttachThreadInput();
        }

        /// <summary>
        /// Reports the state of the shown item; nothing is sent while the pipe is not connected.
        /// </summary>
        public void SendStatu(string sUrl, PlayStatu statu)
        {
            if (pipe == null)
            {
                return;
            }
            var command = new PlayerCommand()
            {
                commandId = (int)ModuleCommand.Command_ChangePlayStatu,
                sCommand = WupHelper.RspToBase64(new ChangePlayStatu() { sUrl = sUrl ?? "", statu = (int)statu })
            };
            pipe?.Send(WupHelper.RespToBytes(command));
        }

        public void Close()
        {
            pipe?.Close();
            pipe = null;
        }
    }
}
