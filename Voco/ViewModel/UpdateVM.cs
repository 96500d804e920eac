using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using UICore;
using Voco.Shared.Log;
using Wup;
using Zenterix.Update;
using ZENTERIX;

namespace Voco.ViewModel
{
    /// <summary>
    /// Asks the server for a new version and hands it to the updater (UpdateTool.exe beside the
    /// client), whose one argument is the Base64 of the JCE UpdateParam, paths as hex of UTF-8.
    /// </summary>
    public class UpdateVM : ViewModelBase
    {
        private MainVM vm;

        public static string sUpdateToolPath = Path.Combine(AppContext.BaseDirectory, "UpdateTool.exe");
        public static string sVersionCfgPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "VocoPc", "Voco", "version.cfg");

        /// <summary>
        /// A new version was found: the red points on the setting menu item and on the title's
        /// setting button, cleared when the user opens them.
        /// </summary>
        private bool _bShowRedPoint;
        public bool bShowRedPoint { get => _bShowRedPoint; set => SetProperty(ref _bShowRedPoint, value); }
        private bool _bTitleShowRedPoint;
        public bool bTitleShowRedPoint { get => _bTitleShowRedPoint; set => SetProperty(ref _bTitleShowRedPoint, value); }

        public UpdateVM(MainVM main)
        {
            vm = main;
        }

        /// <summary>
        /// bUserClick: the user asked from the menu, so the updater also starts (to say so) when
        /// there is no new version.
        /// </summary>
        public void ReqUpdateInfo(bool bUserClick)
        {
            try
            {
                GetMobileUpdateInfoReq req = new GetMobileUpdateInfoReq() { tId = vm.NetworkServer.UserId };
                vm.NetworkServer.SendPackAsync(WupHelper.MakeupPacket(req, "mobileui", "getMobileUpdateInfo"), (pk) =>
                {
                    GetMobileUpdateInfoRsp rsp = WupHelper.PacketToResp<GetMobileUpdateInfoRsp>(pk);
                    Utils.Info("Update", "update info: " + (rsp == null ? "null" : rsp.iIsUpdate + " " + rsp.sNewVersion));
                    if (rsp == null)
                    {
                        return;
                    }
                    if (rsp.iIsUpdate != 0)
                    {
                        UIHelper.InvokeOnUIAsync(() =>
                        {
                            bShowRedPoint = true;
                            bTitleShowRedPoint = true;
                        });
                    }
                    if (rsp.iIsUpdate != 0 || bUserClick)
                    {
                        StartUpdateTool(MakeUpdateParam(rsp, bUserClick));
                    }
                });
            }
            catch (Exception e)
            {
                Utils.Error("Update", "ReqUpdateInfo error:" + e.Message);
            }
        }

        private static string Hex(string s)
        {
            return System.Convert.ToHexString(Encoding.UTF8.GetBytes(s));
        }

        /// <summary>
        /// Each version has its folder in the install folder (C:\Voco\2.0.0): the new version is
        /// unpacked into its own (C:\Voco\2.0.1), this client's folder is closed and Voco.exe
        /// started from the new one.
        /// </summary>
        public UpdateParam MakeUpdateParam(GetMobileUpdateInfoRsp rsp, bool bUserClick)
        {
            string sClientPath = AppContext.BaseDirectory.TrimEnd('\\', '/');
            string sSetupPath = Path.GetDirectoryName(sClientPath);
            return new UpdateParam()
            {
                sSavePath = Hex(Path.Combine(sSetupPath, rsp.sNewVersion)),
                configSavePath = Hex(sVersionCfgPath),
                srcVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                iIsTestEnv = vm.bIsDevEnv ? 1 : 0,
                sGuid = vm.NetworkServer.UserId.sGuid,
                sZenterixUA = vm.NetworkServer.UserId.sZenteRixUA,
                vStartModule = new List<string>() { "Voco.exe" },
                vPackeageDate = rsp,
                sProjectName = "Voco",
                sProjectCode = "VocoPc",
                bIsUserClick = bUserClick,
                lUid = vm.lLoginUid,
                vWillExitContentForder = new List<string>() { Hex(sClientPath) },
                sSetupPath = Hex(sSetupPath)
            };
        }

        private void StartUpdateTool(UpdateParam param)
        {
            try
            {
                Process.Start(new ProcessStartInfo(sUpdateToolPath, param.RspToBase64()) { UseShellExecute = false });
            }
            catch (Exception e)
            {
                Utils.Error("Update", "start " + sUpdateToolPath + " error:" + e.Message);
            }
        }
    }
}
