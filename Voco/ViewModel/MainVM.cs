using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using PelreDor;
using UICore;
using Voco.Models;
using Voco.Shared;
using Voco.Shared.Log;
using Voco.Shared.Report;
using Wup;

namespace Voco.ViewModel
{
    /// <summary>
    /// The client's one view model (App.Ins.g_vm, the main window's DataContext): it owns the
    /// server client and the part view models, and joins login, network and update.
    /// </summary>
    public partial class MainVM : ViewModelBase
    {
        public DalraTra.NetworkServer NetworkServer { get; private set; }
        public SquareVM SquareVM { get; } = new SquareVM();
        /// <summary>
        /// Made in Init, after the main window has taken this as its DataContext, so the title's
        /// red points bound through it are told of it.
        /// </summary>
        private UpdateVM _UpdateVM;
        public UpdateVM UpdateVM { get => _UpdateVM; private set => SetProperty(ref _UpdateVM, value); }
        public SharedServer SharedServer { get; } = new SharedServer();
        public AppSetting appSetting { get; private set; }
        public Window MainWnd { get; set; }
        private Metric metric;

        /// <summary>
        /// Started with -dev: the test server, and no metrics are sent.
        /// </summary>
        public bool bIsDevEnv { get; private set; }

        private bool _bLogined;
        public bool bLogined { get => _bLogined; set => SetProperty(ref _bLogined, value); }
        private long _lLoginUid;
        public long lLoginUid { get => _lLoginUid; set => SetProperty(ref _lLoginUid, value); }
        private string _sUserNick = "";
        public string sUserNick { get => _sUserNick; set => SetProperty(ref _sUserNick, value); }
        private string _sUserIcon = "";
        public string sUserIcon { get => _sUserIcon; set => SetProperty(ref _sUserIcon, value); }
        private string _sYOWAUrl = "";
        public string sYOWAUrl { get => _sYOWAUrl; set => SetProperty(ref _sYOWAUrl, value); }

        /// <summary>
        /// What the main window shows: 0 nothing, 1 a room, 2 private chat.
        /// </summary>
        private int _iViewMode;
        public int iViewMode { get => _iViewMode; set => SetProperty(ref _iViewMode, value); }

        /// <summary>
        /// Report reasons for ChatContentJubao, filled by getJubaoReasons.
        /// </summary>
        public ObservableCollection<JubaoReasonItem> vJubaoReasons { get; } = new ObservableCollection<JubaoReasonItem>();

        /// <summary>
        /// The room data (AllDataVM) joins here: MainVM.Data.cs.
        /// </summary>
        partial void InitData();
        partial void OnUserInit(long uid);

        public void Init(string[] args)
        {
            bIsDevEnv = args.Contains("-dev");
            appSetting = AppSetting.Load(AppSetting.sDefaultPath);
            string sVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            Utils.Info("MainWindow", "start version=" + sVersion + " dev=" + bIsDevEnv);

            NetworkServer = new DalraTra.NetworkServer("pc_voco", sVersion, "offical", ManagentTools.GetMachineId(), bIsDevEnv, null, (sLog, iMode) =>
            {
                if (iMode == 0)
                    Utils.Info("Network", sLog);
                else
                    Utils.Error("Network", sLog);
            });
            // Kick notices are decoded by the login SDK.
            NetworkServer.OnRecvHYUDBKickBanNotice = (uri, data) => LoginDLL.KickOff(uri, System.Convert.ToBase64String(data.ToArray()));
            NetworkServer.OnRecvHYUDBKickPasswordChangeNotice = (uri, data) => LoginDLL.KickOff(uri, System.Convert.ToBase64String(data.ToArray()));
            NetworkServer.OnCallUploadLogNotice = Utils.UploadLog;
            InitData();
            InitIM();

            metric = new Metric(this);
            metric.UsingMetric();
            UpdateVM = new UpdateVM(this);
            SquareVM.Init(this);

            LoginDLL.SetFuncLogInfo((sModule, sLog) => Utils.Info(sModule, sLog));
            LoginDLL.SetFuncSendToServer(OnLoginSendToServer);
            LoginDLL.SetFuncLogin(OnLogin);
            // Still signed in here, so the server is told the user leaves the voice channel.
            LoginDLL.SetFuncPreLogout(() => TChannelVoice.ExitMediaChannel(this, false));
            LoginDLL.SetKickOffCallBack(OnKickOff);
            LoginDLL.Init(sVersion, bIsDevEnv);
            NetworkServer.OnCallWsConnected = LoginDLL.WSConnectStateChagne;

            UpdateVM.ReqUpdateInfo(false);
        }

        /// <summary>
        /// The login SDK's request (Base64 of a UniPacket) goes out on the client's connection; the
        /// reply goes back under the SDK's own request id.
        /// </summary>
        private void OnLoginSendToServer(long lReqId, string sData)
        {
            try
            {
                UniPacket pack = new UniPacket();
                pack.Decode(System.Convert.FromBase64String(sData), 0);
                NetworkServer.SendPackAsync(pack, (rsp) =>
                {
                    if (rsp != null)
                    {
                        LoginDLL.RecvServerRsp(lReqId, System.Convert.ToBase64String(rsp.Encode()));
                    }
                });
            }
            catch (Exception e)
            {
                Utils.Error("Login", "send to server error:" + e.Message);
            }
        }

        /// <summary>
        /// (true, uid) after a sign-in: the user's token is verified on the server and the user's
        /// data loaded; (false, 0) after a logout.
        /// </summary>
        private void OnLogin(bool bLogin, long lUid)
        {
            try
            {
                Utils.Info("Login", "login=" + bLogin + " uid=" + lUid);
                if (bLogin)
                {
                    KeyValuePair<int, string> token = LoginDLL.GetOTP();
                    NetworkServer.VerifyToken(lUid, token.Key, token.Value);
                }
                else
                {
                    NetworkServer.UnverifyToken();
                }
                UIHelper.InvokeOnUIAsync(() =>
                {
                    lLoginUid = bLogin ? lUid : 0;
                    bLogined = bLogin;
                    if (bLogin)
                    {
                        CheckUpdateUserInfo();
                    }
                    else
                    {
                        sUserNick = "";
                        sUserIcon = "";
                    }
                    OnUserInit(lLoginUid);
                    OnUserInitIM(lLoginUid);
                });
            }
            catch { }
        }

        private void OnKickOff(long lUid, int iType, string sTip)
        {
            UIHelper.InvokeOnUIAsync(() =>
            {
                DoLogout();
                MessageBox(sTip, "提示");
            });
        }

        public void ShowLoginWnd(Window parent)
        {
            LoginDLL.ShowLogin(parent);
        }

        public void DoLogout()
        {
            LoginDLL.Logout();
        }

        public void MessageBox(string sText, string sCaption)
        {
            try
            {
                ShowMessageBox(sText, sCaption);
            }
            catch { }
        }

        // Kept apart so that a failure to load the window types is caught by MessageBox.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShowMessageBox(string sText, string sCaption)
        {
            // Server replies arrive off the UI thread: the box is shown on it.
            var dispatcher = System.Windows.Application.Current.Dispatcher;
            if (dispatcher.CheckAccess())
                SharedServer.MessageBox(sText, sCaption, MainWnd);
            else
                dispatcher.InvokeAsync(() => SharedServer.MessageBox(sText, sCaption, MainWnd));
        }

        public void ReportEvent(string sEventId, string sDesc)
        {
            metric?.Report(new List<Tuple<string, string>>() { Tuple.Create("eid", sEventId), Tuple.Create("eid_desc", sDesc) }, new List<Tuple<string, double>>() { Tuple.Create("value", 1.0) }, "usr_event");
        }

        /// <summary>
        /// Reads the signed-in user's nick and avatar from the server.
        /// </summary>
        public void CheckUpdateUserInfo()
        {
            NetworkServer.GetUserInformation((rsp) =>
            {
                if (rsp?.tInfo == null)
                {
                    return;
                }
                UIHelper.InvokeOnUIAsync(() =>
                {
                    sUserNick = rsp.tInfo.sNickname;
                    sUserIcon = rsp.tInfo.sAvatar;
                });
            });
        }

        public void getJubaoReasons()
        {
            NetworkServer.getJubaoContent((vReason) =>
            {
                UIHelper.InvokeOnUIAsync(() =>
                {
                    vJubaoReasons.Clear();
                    foreach (var reason in vReason)
                    {
                        vJubaoReasons.Add(new JubaoReasonItem() { iCode = reason.Item1, sReasone = reason.Item2 });
                    }
                });
            });
        }
    }
}
