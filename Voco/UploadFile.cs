using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Voco.Shared.Log;
using VocoOss;

namespace Voco
{
    /// <summary>
    /// Sends the pictures and videos of the chat views (and a new room's image) to the object
    /// storage: one storage token from the server, then each file in turn, and hands back each
    /// file's URL.
    /// </summary>
    public class UploadFile
    {
        /// <summary>
        /// Largest file sent, by type: a picture 20 MB, a video 200 MB.
        /// </summary>
        private static readonly Dictionary<string, (string[] vExt, long lMaxSize)> mapLimit = new Dictionary<string, (string[], long)>()
        {
            ["Image"] = (new[] { ".jpg", ".jpeg", ".jpe", ".jfif", ".png" }, 20L * 1024 * 1024),
            ["Video"] = (new[] { ".mp4" }, 200L * 1024 * 1024),
        };

        /// <summary>
        /// The server client the storage token is asked from; the main view model's when not set.
        /// </summary>
        public static DalraTra.NetworkServer NetworkServer { get; set; }

        /// <summary>
        /// A file is sent only when it exists, is not empty, has its type's extension and is not
        /// larger than its type allows.
        /// </summary>
        public static bool CheckUploadFileIsOk(string sFilePath, string sType)
        {
            try
            {
                var info = new FileInfo(sFilePath);
                string sError = null;
                if (!info.Exists || info.Length == 0)
                {
                    sError = "file missing or empty";
                }
                else if (sType != null && mapLimit.TryGetValue(sType, out var limit))
                {
                    if (!limit.vExt.Contains(info.Extension.ToLower()))
                    {
                        sError = "not a " + sType + " file";
                    }
                    else if (info.Length > limit.lMaxSize)
                    {
                        sError = $"too large: {info.Length} > {limit.lMaxSize}";
                    }
                }
                if (sError != null)
                {
                    Utils.Error("Upload", $"refused {sFilePath}: {sError}", 2);
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                Utils.Error("Upload", $"refused {sFilePath}: {e.Message}", 2);
                return false;
            }
        }

        /// <summary>
        /// Uploads the files one after another on a worker thread: progress reports each file's
        /// piece, oneDone gets each file with its result (bResult false and no Url when it failed
        /// or no token came), allDone the whole list at the end. bSync waits for the end before
        /// returning.
        /// </summary>
        public static void Upload(List<OssHelper.FileInfo> vFiles, Action<List<OssHelper.FileInfo>> allDone, Action<OssHelper.FileInfo> oneDone, UploadProgress progress, bool bSync)
        {
            var token = new TaskCompletionSource<LORREVIA.GetOssTokenRsp>();
            (NetworkServer ?? MainNetworkServer()).GetOssToken((rsp) => token.TrySetResult(rsp));
            Task task = token.Task.ContinueWith((t) =>
            {
                for (int i = 0; i < vFiles.Count; i++)
                {
                    var file = vFiles[i];
                    int index = i;
                    try
                    {
                        if (t.Result == null)
                        {
                            file.result = new OssHelper.UploadResult();
                            Utils.Error("Upload", "no storage token, not sent: " + file.FilePath, 2);
                        }
                        else
                        {
                            file.result = OssHelper.PutObject(t.Result, file, (lIncrement, lSent, lTotal) =>
                            {
                                progress?.Invoke(index, vFiles.Count, lTotal == 0 ? 100 : (int)(lSent * 100 / lTotal), lIncrement, lSent, lTotal);
                            });
                            Utils.Info("Upload", $"{file.FilePath} -> {file.result.bResult} {file.result.Url}", 2);
                        }
                    }
                    catch (Exception e)
                    {
                        file.result = new OssHelper.UploadResult();
                        Utils.Error("Upload", $"{file.FilePath} failed: {e.Message}", 2);
                    }
                    oneDone?.Invoke(file);
                }
                allDone?.Invoke(vFiles);
            }, TaskScheduler.Default);
            if (bSync)
            {
                task.Wait();
            }
        }

        /// <summary>
        /// Kept apart so that the application (a WPF type) is only touched when no server client
        /// was given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DalraTra.NetworkServer MainNetworkServer()
        {
            return App.Ins.g_vm.NetworkServer;
        }
    }
}
