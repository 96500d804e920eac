using System;
using System.IO;
using System.IO.Pipes;
using System.Runtime.CompilerServices;
using System.Threading;
using Wup;

namespace PelbeZa.module.Pipe
{
    /// <summary>
    /// The pipe to the program that started the viewer (StartupEx.sPipeName). Each message either way
    /// is a JCE PlayerCommand after its length (4 bytes, little-endian); commandId is a ModuleCommand
    /// and sCommand the Base64 JCE of ChangePlayStatu or PlayFiles.
    /// </summary>
    public class PipeModule
    {
        private static readonly Lazy<PipeModule> lazy = new Lazy<PipeModule>(() => new PipeModule());
        public static PipeModule Instance => lazy.Value;

        private const int CONNECT_TIMEOUT = 5000;
        private NamedPipeClientStream pipe = null;
        private readonly object writeLock = new object();

        /// <summary>
        /// Connects on a background thread and then handles the commands that arrive until the pipe closes.
        /// </summary>
        public void Connect(string sPipeName)
        {
            if (string.IsNullOrEmpty(sPipeName))
            {
                return;
            }
            Thread thread = new Thread(() => RunPipe(sPipeName)) { IsBackground = true };
            thread.Start();
        }

        private void RunPipe(string sPipeName)
        {
            try
            {
                var client = new NamedPipeClientStream(".", sPipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
                client.Connect(CONNECT_TIMEOUT);
                pipe = client;
                Lorrevia.Shared.Log.Utils.Info("Pipe", "connected " + sPipeName);
                // Tells the other side what is shown now.
                SendStatu(PlayerModule.Instance.CurrentItem?.Media?.sUrl, (PlayStatu)PlayerModule.Instance.Statu);
                byte[] head = new byte[4];
                while (ReadAll(client, head))
                {
                    byte[] body = new byte[BitConverter.ToInt32(head, 0)];
                    if (!ReadAll(client, body))
                    {
                        break;
                    }
                    OnCommand(WupHelper.ByteToResp<PlayerCommand>(body));
                }
            }
            catch (Exception ex)
            {
                Lorrevia.Shared.Log.Utils.Error("Pipe", ex.Message);
            }
            Close();
        }

        private static bool ReadAll(Stream stream, byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = stream.Read(buffer, read, buffer.Length - read);
                if (n <= 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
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
            try
            {
                byte[] body = WupHelper.RespToBytes(command);
                lock (writeLock)
                {
                    pipe?.Write(BitConverter.GetBytes(body.Length), 0, 4);
                    pipe?.Write(body, 0, body.Length);
                    pipe?.Flush();
                }
            }
            catch (Exception ex)
            {
                Lorrevia.Shared.Log.Utils.Error("Pipe", ex.Message);
            }
        }

        public void Close()
        {
            try
            {
                pipe?.Dispose();
            }
            catch { }
            pipe = null;
        }
    }
}
