using EvneVik.WebView.Jce;
using NorleVio;
using SharpCompress.Archives.SevenZip;
using SharpCompress.Common;
using SharpCompress.Readers;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using Zenterix.Update;
using ZenterixFX.Log;

namespace Zenterix.UpdatePlugin.Update
{
    /// <summary>
    /// 更新用到的工具。
    /// The version record (configSavePath) holds one line per installed version, "version|md5|folder";
    /// the last line is the current version.
    /// </summary>
    public static class tools
    {
        /// <summary>
        /// Free space an update needs on the disk of the version record.
        /// </summary>
        private const long MIN_FREE_SPACE = 500L * 1024 * 1024;

        /// <summary>
        /// 解析启动参数：Base64 of the JCE UpdateParam; null when it is empty or cannot be read.
        /// </summary>
        public static UpdateParam ParseUpdateInfo(string sInfo)
        {
            return JceSerializer.FromString<UpdateParam>(sInfo);
        }

        private static List<string[]> readVersions(string sCfgPath)
        {
            List<string[]> vList = new List<string[]>();
            if (File.Exists(sCfgPath))
            {
                foreach (string sLine in File.ReadAllLines(sCfgPath))
                {
                    string[] v = sLine.Split('|');
                    if (v.Length == 3)
                        vList.Add(v);
                }
            }
            return vList;
        }

        private static void writeVersions(string sCfgPath, List<string[]> vList)
        {
            List<string> vLines = new List<string>();
            foreach (string[] v in vList)
                vLines.Add(string.Join("|", v));
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(sCfgPath)));
            File.WriteAllLines(sCfgPath, vLines);
        }

        /// <summary>
        /// 本地是否已有该版本：recorded with the same md5, and its folder still holds the md5 mark file
        /// that is written after a successful unpack.
        /// </summary>
        public static bool checkLocalHasVersion(string sVersion, string sMd5, string sCfgPath)
        {
            foreach (string[] v in readVersions(sCfgPath))
            {
                if (v[0] == sVersion && string.Equals(v[1], sMd5, StringComparison.OrdinalIgnoreCase))
                    return File.Exists(Path.Combine(v[2], sMd5));
            }
            return false;
        }

        /// <summary>
        /// 记录当前版本：the version moves to the end of the record.
        /// </summary>
        public static void updateInfo(string sVersion, string sMd5, string sSavePath, string sCfgPath)
        {
            List<string[]> vList = readVersions(sCfgPath);
            vList.RemoveAll(v => v[0] == sVersion);
            vList.Add(new string[] { sVersion, sMd5, sSavePath });
            writeVersions(sCfgPath, vList);
        }

        /// <summary>
        /// Lower-case hex MD5 of the file, "" when it cannot be read.
        /// </summary>
        public static string File2MD5(string sFile)
        {
            try
            {
                using (FileStream fs = File.OpenRead(sFile))
                {
                    return System.Convert.ToHexString(MD5.HashData(fs)).ToLower();
                }
            }
            catch (Exception e)
            {
                LogUtils.LogError("md5 of " + sFile + " failed:" + e.Message, "Update");
                return "";
            }
        }

        /// <summary>
        /// 下载文件到 sDstFile. Returns 0 on success, the HTTP status of a refused request, or -1.
        /// progress gets (bytes received, bytes in all) when the server tells the length.
        /// A silent update (no window) downloads the same way.
        /// </summary>
        public static int downloadFile(string sUrl, string sDstFile, Action<long, long> progress, bool bSilent)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                using (HttpResponseMessage rsp = client.Send(new HttpRequestMessage(HttpMethod.Get, sUrl), HttpCompletionOption.ResponseHeadersRead))
                {
                    if (!rsp.IsSuccessStatusCode)
                    {
                        LogUtils.LogError("download " + sUrl + " refused:" + (int)rsp.StatusCode, "Update");
                        return (int)rsp.StatusCode;
                    }
                    long lTotal = rsp.Content.Headers.ContentLength ?? 0;
                    long lDone = 0;
                    byte[] buffer = new byte[64 * 1024];
                    using (Stream src = rsp.Content.ReadAsStream())
                    using (FileStream dst = File.Create(sDstFile))
                    {
                        int iRead;
                        while ((iRead = src.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            dst.Write(buffer, 0, iRead);
                            lDone += iRead;
                            if (lTotal > 0)
                                progress?.Invoke(lDone, lTotal);
                        }
                    }
                }
                return 0;
            }
            catch (Exception e)
            {
                LogUtils.LogError("download " + sUrl + " failed:" + e.Message, "Update");
                return -1;
            }
        }

        /// <summary>
        /// Where downloaded packages are kept, named by their md5 (the folder UpdateVM.hasDownLoadFile looks in).
        /// </summary>
        public static string getTempDirectory()
        {
            return Path.Combine(Path.GetTempPath(), "HYUpdate");
        }

        public static bool isDiskLargeEnough(string sPath)
        {
            try
            {
                return new DriveInfo(Path.GetPathRoot(Path.GetFullPath(sPath))).AvailableFreeSpace >= MIN_FREE_SPACE;
            }
            catch
            {
                // A disk that cannot be read does not stop the update.
                return true;
            }
        }

        /// <summary>
        /// 结束从该目录启动的所有进程, but those whose file is in vExcept.
        /// </summary>
        public static void killProcessByForder(string sFolder, List<string> vExcept)
        {
            string sDir = Path.GetFullPath(sFolder).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            foreach (Process p in Process.GetProcesses())
            {
                try
                {
                    string sFile = p.MainModule.FileName;
                    if (sFile.StartsWith(sDir, StringComparison.OrdinalIgnoreCase) && !vExcept.Exists(s => string.Equals(s, sFile, StringComparison.OrdinalIgnoreCase)))
                    {
                        p.Kill();
                        p.WaitForExit(5000);
                    }
                }
                catch
                {
                    // Processes of other users, or already gone.
                }
            }
        }

        /// <summary>
        /// 解压7z到 sDstDir, keeping the archive's folders. Without bOverwrite files already there are kept.
        /// Returns 0 on success, else 1. progress gets (bytes unpacked, bytes in all).
        /// </summary>
        public static int uncompressFile(string sArchive, string sDstDir, Action<long, long> progress, bool bOverwrite)
        {
            try
            {
                using (SevenZipArchive archive = SevenZipArchive.Open(sArchive, null))
                using (IReader reader = archive.ExtractAllEntries())
                {
                    Directory.CreateDirectory(sDstDir);
                    long lTotal = archive.TotalUncompressSize;
                    long lDone = 0;
                    while (reader.MoveToNextEntry())
                    {
                        if (!reader.Entry.IsDirectory && (bOverwrite || !File.Exists(Path.Combine(sDstDir, reader.Entry.Key))))
                            reader.WriteEntryToDirectory(sDstDir, new ExtractionOptions() { ExtractFullPath = true, Overwrite = true });
                        lDone += reader.Entry.Size;
                        if (lTotal > 0)
                            progress?.Invoke(lDone, lTotal);
                    }
                }
                return 0;
            }
            catch (Exception e)
            {
                LogUtils.LogError("uncompress " + sArchive + " failed:" + e.Message, "Update");
                return 1;
            }
        }

        /// <summary>
        /// 清理旧版本：removes the oldest recorded versions and their folders until iMaxCount remain.
        /// A version or folder named (lower case) in vKeep stays, and so does one whose folder cannot be deleted.
        /// </summary>
        public static void clearOldVersion(int iMaxCount, string sCfgPath, List<string> vKeep)
        {
            List<string[]> vList = readVersions(sCfgPath);
            int i = 0;
            while (i < vList.Count && vList.Count > iMaxCount)
            {
                string sDir = Path.GetFullPath(vList[i][2]).TrimEnd('\\', '/').ToLower();
                if (vKeep.Contains(vList[i][0].ToLower()) || vKeep.Exists(s => s.TrimEnd('\\', '/') == sDir))
                {
                    i++;
                    continue;
                }
                try
                {
                    if (Directory.Exists(vList[i][2]))
                        Directory.Delete(vList[i][2], true);
                    vList.RemoveAt(i);
                }
                catch
                {
                    i++;
                }
            }
            writeVersions(sCfgPath, vList);
        }

        /// <summary>
        /// 更新快捷方式：each shortcut in sDir that starts a file of the same name as sExePath now starts sExePath.
        /// </summary>
        public static void updateShotcutFileInfo(string sExePath, string sDir)
        {
            if (!Directory.Exists(sDir))
                return;
            string sExe = Path.GetFullPath(sExePath);
            foreach (string sLink in Directory.GetFiles(sDir, "*.lnk"))
            {
                ZenterixShortcut link = new ZenterixShortcut();
                if (!link.Load(sLink) || !string.Equals(Path.GetFileName(link.TargetPath), Path.GetFileName(sExe), StringComparison.OrdinalIgnoreCase))
                    continue;
                link.TargetPath = sExe;
                link.WorkingDirectory = Path.GetDirectoryName(sExe);
                link.Save();
            }
        }
    }
}
