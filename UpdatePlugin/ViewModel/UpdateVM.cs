/*
 * Runs a desktop updater as one shared view model. init decodes the launch parameter and claims a
 * per-project named mutex; if another updater for the same project holds it, init pings that
 * updater's named pipe and exits, otherwise it fills the version text and starts a pipe listener
 * that brings the window forward. start uses the package's update type and whether the user asked
 * for the window to decide whether to show it, exit quietly or call toUpdate at once. toUpdate
 * works on its own thread: it checks the local version and disk space, downloads the package and
 * checks its MD5 into a cache keyed by that MD5, extracts it over the save path, records the new
 * version and reports each outcome. Bound properties notify through Set so the window can follow
 * curStep and progress, and startNewVersion and finish end the process.
 */
using Zenterix.Update;
using Zenterix.UpdatePlugin.Update;
using Zenterix.UpdatePlugin.Update.View;
using ZenterixFX.Log;
using ZenterixFX.Report;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Zenterix.UpdatePlugin.ViewModel
{
    using Report = Zenterix.UpdatePlugin.Report.SingleInstance;
    /// <summary>
    /// Holds all update state in the single instance exposed by ins. start, toUpdate, killProcess
    /// and startNewVersion read _param, which only a successful init fills, so init must run first.
    /// </summary>
    public class UpdateVM : INotifyPropertyChanged
    {
        /// <summary>
        /// Values taken by curStep as the flow advances. toUpdate ends in SUCCESSED, FAILED or
        /// NOUPDATE. start sets HASNEW_VERION when the package is already installed locally and
        /// NOUPDATE when the package says no update is needed.
        /// </summary>
        public enum UpdateStep { UPDATE_STEP_INIT = 0, UPDATE_STEP_DOWNLOAD, UPDATE_STEP_UNCOMPRESS, UPDATE_STEP_SUCCESSED, UPDATE_STEP_FAILED, UPDATE_STEP_NOUPDATE, UPDATE_STEP_HASNEW_VERION }
        /// <summary>
        /// start switches to Force for package update type 2. Nomal is the default for every other
        /// type.
        /// </summary>
        public enum UpdateType { Force,Nomal }

        /// <summary>
        /// Default heading text. init replaces it with one built from the project name in the
        /// launch parameter.
        /// </summary>
        private string _discoverNewVersionText = "发现星河直播新版本";
        public string DiscoverNewVersionText
        {
            get { return _discoverNewVersionText; }
            set
            {
                this._discoverNewVersionText = value;
                // Raises the event directly rather than through Set, so listeners are notified
                // even when the same text is assigned again.
                if (PropertyChanged != null)
                    this.PropertyChanged.Invoke(this, new PropertyChangedEventArgs("DiscoverNewVersionText"));
            }
        }

        /// <summary>
        /// Built once when the type initializes. ins always returns this same object.
        /// </summary>
        private static UpdateVM _ins = new UpdateVM();
        public static UpdateVM ins { get { return _ins;} }

        private string _version = "1.0.0.0";
        /// <summary>
        /// 当前APP版本号
        /// </summary>
        public string Version
        {
            get { return this._version; }
            set
            {
                Set("Version", ref this._version, value);
            }
        }

        private string _newVersion = "1.0.0.0";

        public string NewVersion
        {
            get { return this._newVersion; }
            set
            {
                Set("NewVersion", ref this._newVersion, value);
            }
        }

        private string _info = "";
        public string Info
        {
            get { return this._info; }
            set
            {
                Set("Info", ref this._info, value);
            }
        }

        private bool _bNeedUpdate = false;
        public bool bNeedUpdate
        {
            get { return this._bNeedUpdate; }
            set
            {
                Set("bNeedUpdate", ref this._bNeedUpdate, value);
            }
        }

        private bool _bCloseEnable = true;
        public bool bCloseEnable
        {
            get { return this._bCloseEnable; }
            set
            {
                Set("bCloseEnable", ref this._bCloseEnable, value);
            }
        }

        public String sUncompressStepContent
        {
            get
            {
                // Derived text with no backing field. A position of 0 means extraction has not
                // reported yet, so the starting message shows. The progress callbacks in toUpdate
                // lift a computed 0 to 1, so the percent text appears as soon as the first
                // callback fires.
                if (this.iUncompressPos != 0)
                {
                    return string.Format("已解压 {0}%", this.iUncompressPos);
                }
                return "开始解压文件...";
            }
        }
        private int _iUncompressPos = 0;
        public int iUncompressPos
        {
            get { return this._iUncompressPos; }
            set
            {
                Set("iUncompressPos", ref this._iUncompressPos, value);
                // sUncompressStepContent has no setter of its own, so its change must be raised
                // here. This happens on every assignment, even when Set skipped the change because
                // the value was equal.
                this.RaisePropertyChanged("sUncompressStepContent");
            }
        }

        public string sDownloadContent {
            get
            {
                // Same rule as the extraction text: 0 shows the starting message, any other value
                // shows the download percent.
                if (this.iDownloadPos != 0)
                {
                    return string.Format("正在下载最新版本 {0}%", this.iDownloadPos);
                }
                return "开始下载文件...";
            }
        }
        private int _iDownloadPos = 0;
        public int iDownloadPos
        {
            get { return this._iDownloadPos; }
            set
            {
                Set("iDownloadPos", ref this._iDownloadPos, value);
                // Keeps the derived download text in step with the position. It is raised
                // unconditionally, like the extraction text.
                this.RaisePropertyChanged("sDownloadContent");
            }
        }
       

        /// <summary>
        /// _param is filled by init. wnd is created once in init. _mutex is held for the life of
        /// the process and closed only in finish, just before exit.
        /// </summary>
        private UpdateStep _curStep;
        private UpdateParam _param;
        private UpdateWnd wnd;
        private Mutex _mutex;
        private const int WM_SHOWWINDOW = 24;
        private string _sErrorNotice = "";
        /// <summary>
        /// Changed to Force only by start, for package update type 2.
        /// </summary>
        private UpdateType _iUpdateType = UpdateType.Nomal;
        public string sErrorNotice
        {
            get { return this._sErrorNotice; }
            set
            {
                this.Set("sErrorNotice", ref this._sErrorNotice, value);
            }
        }
        /// <summary>
        /// 更新类型 
        /// </summary>
        public UpdateType iUpdateType
        {
            get { return this._iUpdateType; }
            set
            {
                this.Set("iUpdateType", ref this._iUpdateType, value);
            }
        }
        /// <summary>
        /// 当前状态
        /// </summary>
        public UpdateStep curStep { get { return _curStep; } set { _curStep = value; if (this.PropertyChanged != null) this.PropertyChanged(this, new PropertyChangedEventArgs("curStep")); } }
        /// <summary>
        /// 通知属性状态
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copies the delegate to a local first, so a subscriber removed between the null check and
        /// the call cannot cause a null invocation.
        /// </summary>
        protected internal virtual void RaisePropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// set赋值通知
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="propertyName">属性名</param>
        /// <param name="field">旧值</param>
        /// <param name="newValue">新值</param>
        /// <returns></returns>
        public bool Set<T>(string propertyName, ref T field, T newValue = default(T))
        {
            // Any exception from the comparison or from a PropertyChanged handler is swallowed and
            // Set returns false. If a handler throws, the field has already been given the new
            // value.
            try
            {
                // Uses the type's default equality. For example, setting iDownloadPos to 42 twice
                // assigns the field and raises the event only the first time; the second call
                // returns false.
                if (!EqualityComparer<T>.Default.Equals(field, newValue))
                {
                    field = newValue;
                    this.RaisePropertyChanged(propertyName);
                    return true;
                }
            }
            catch
            {
            }
            // Reached when the value was equal or an exception was swallowed.
            return false;
        }

        public UpdateVM() 
        {
        }

        /// <summary>
        /// Returns true only when the parameter parses and this process is the first updater for
        /// the project. It returns false when parsing fails, and also after handing off to an
        /// already running updater.
        /// </summary>
        public bool init(string sParam)
        {
            // tools.ParseUpdateInfo returns null for a missing or invalid parameter. In that case
            // nothing else is set up and later members must not be called.
            _param = tools.ParseUpdateInfo(sParam);
            if (_param == null)
            {
                LogUtils.LogError("start param is null,or param is invalid", "Update");
                return false;
            }
            // The paths arrive hex-encoded and are decoded in place, including each folder in
            // vWillExitContentForder. This must happen before the mutex or any file operation uses
            // them.
            _param.sSavePath = IniFileHelper.HexString2String(_param.sSavePath);
            for (int i=0;i< _param.vWillExitContentForder.Count;i++)
            {
                _param.vWillExitContentForder[i] = IniFileHelper.HexString2String(_param.vWillExitContentForder[i]);
            }
            _param.configSavePath = IniFileHelper.HexString2String(_param.configSavePath);
            _param.sSetupPath = IniFileHelper.HexString2String(_param.sSetupPath);
            bool creatNew = true;
            // The mutex name is built from the project code, so each project gets its own updater.
            // initiallyOwned is true, and creatNew reports whether this process created the mutex;
            // it is false when another updater for the same project already holds it.
            _mutex = new Mutex(true, "__"+_param.sProjectCode+"__Hy_Update_context__", out creatNew);

            if (!creatNew)
            {
                // Connects as a client to the listener pipe of the updater that already runs. That
                // process's listener thread reacts by showing its window. Connect is called
                // without a timeout, so it waits until that server is listening.
                NamedPipeClientStream p = new NamedPipeClientStream(".", "__"+_param.sProjectCode + "__Hy_Update_context__ShowWnd_PIPE", PipeDirection.InOut);
                p?.Connect();
                p.Close();

                // Waits a second before handing off. finish then delays another second before the
                // process exits, so init returns false well before the exit.
                Thread.Sleep(1000);
                finish(0);
                return false;
            
            }
            // Copies package and version data into bound properties so the window shows them once
            // it opens.
            this.NewVersion = _param.vPackeageDate.sNewVersion;
            this.Info = _param.vPackeageDate.sInfo;
            this.Version = _param.srcVersion;
            this.DiscoverNewVersionText = "发现" + _param.sProjectName+"新版本";

            // Called with the current version and a flag that is true only when iIsTestEnv equals
            // 1.
            Metric.UsingMetric(this.Version, _param.iIsTestEnv == 1);
            if (wnd == null)
            {
                // The window is created once, and a background thread then serves the show-window
                // pipe forever. Each pass creates a new server stream allowing up to two
                // instances, blocks until a client connects, asks the UI dispatcher to show the
                // window, and closes the stream. On any exception it waits a second and tries
                // again.
                wnd = new UpdateWnd();
                 new System.Threading.Thread(()=> {
                                    while (true)
                                    {
                                        try
                                        {
                                            NamedPipeServerStream showWndStream = new NamedPipeServerStream("__" + _param.sProjectCode + "__Hy_Update_context__ShowWnd_PIPE", PipeDirection.InOut, 2, PipeTransmissionMode.Byte, PipeOptions.Asynchronous, 1, 1);
                                            showWndStream.WaitForConnection();
                                            if (wnd != null)
                                            {
                                                // Turning Topmost on and then off brings the window
                                                // in front of others without pinning it there.
                                                // bIsUserClick is set to true so a later start
                                                // treats the run as asked for by the user.
                                                System.Windows.Application.Current.Dispatcher.InvokeAsync(() => { wnd.Topmost = true; _param.bIsUserClick = true; wnd.Show(); wnd.Topmost = false; });
                                            }
                                            showWndStream?.Close();
                                        }
                                        catch
                                        {
                                            Thread.Sleep(1000);
                                        }
                                    }
                                }).Start();
            }
            return true;
        }
        /// <summary>
        /// Blocks a second start while one is deciding. The flag is set only after the no-update
        /// branch, and it is cleared when start returns.
        /// </summary>
        private bool bIsUpdating = false;
        public void start()
        {
            if (bIsUpdating) return;
            // When the package reports iIsUpdate of 0, start shows the window in the NOUPDATE
            // state, reports quality and returns without touching bIsUpdating.
            if (_param.vPackeageDate.iIsUpdate == 0)
            {
                curStep = UpdateStep.UPDATE_STEP_NOUPDATE;
                wnd?.Show();
                HyQualityReport.updateQuality(HyQualityReport.UpdateResultStatu.kShowNotNeedUpdate, "pc.hypcexe.kiwi.base.view");
                return;
            }
            lock(this)
            {
                bIsUpdating = true;
            }
            try
            {
                // If the configured local versions already hold this version with this MD5, start
                // records it with updateInfo and marks HASNEW_VERION. It shows the window only on
                // a user click or for update types 1 and 2; otherwise, for example a silent type 3
                // run, it calls finish(0) and the process exits.
                if (tools.checkLocalHasVersion(_param.vPackeageDate.sNewVersion, _param.vPackeageDate.sFileMd5, _param.configSavePath))
                {
                    tools.updateInfo(_param.vPackeageDate.sNewVersion, _param.vPackeageDate.sFileMd5, _param.sSavePath, _param.configSavePath);
                    curStep = UpdateStep.UPDATE_STEP_HASNEW_VERION;
                    HyQualityReport.updateQuality(HyQualityReport.UpdateResultStatu.kShowNotNeedUpdate, "pc.hypcexe.kiwi.base.view");
                    if ( _param.bIsUserClick || _param.vPackeageDate.iIsUpdateType==1 || _param.vPackeageDate.iIsUpdateType == 2)
                    {
                        LogUtils.LogInfo(string.Format("Update bIsUserClick={0},iIsUpdateType={1},show wnd",_param.bIsUserClick, _param.vPackeageDate.iIsUpdateType),"Update");
                        wnd?.Show();
                    }
                    else
                    {
                        LogUtils.LogInfo(string.Format("Update bIsUserClick={0},iIsUpdateType={1} slience not show win", _param.bIsUserClick, _param.vPackeageDate.iIsUpdateType), "Update");
                        finish(0);
                    }
                    return; 
                }
                // Type 3 is a silent update: without a user click it goes straight to toUpdate,
                // and with one it just shows the window. Type 2 forces the update by disabling
                // close and switching to Force. Type 1 and every other value show the window as a
                // notice.
                switch (_param.vPackeageDate.iIsUpdateType)
                {
                    case 3:
                        if (!_param.bIsUserClick)
                        {
                            LogUtils.LogInfo(string.Format("Update bIsUserClick={0},iIsUpdateType={1} slience update ", _param.bIsUserClick, _param.vPackeageDate.iIsUpdateType), "Update");
                            toUpdate();
                            break;
                        }
                        else
                        {
                            LogUtils.LogInfo(string.Format("Update bIsUserClick={0},iIsUpdateType={1} slience update,user click", _param.bIsUserClick, _param.vPackeageDate.iIsUpdateType), "Update");
                            wnd?.Show();
                            break;
                        }
                        
                    case 2:
                        bCloseEnable = false;
                        iUpdateType = UpdateType.Force;
                        LogUtils.LogInfo(string.Format("Update bIsUserClick={0},iIsUpdateType={1} force update", _param.bIsUserClick, _param.vPackeageDate.iIsUpdateType), "Update");
                        wnd?.Show();
                        break;
                    case 1:
                    default:
                        LogUtils.LogInfo(string.Format("Update bIsUserClick={0},iIsUpdateType={1} notice update", _param.bIsUserClick, _param.vPackeageDate.iIsUpdateType), "Update");
                        wnd?.Show();
                        break;
                }
            }
            catch (Exception e)
            {
                // Exceptions from the decision steps are logged at info level and do not stop the
                // flag reset below.
                LogUtils.LogInfo("Update Excption:"+e.ToString(), "Update");
            }
            // Cleared as soon as the decision is made. A toUpdate started above keeps running on
            // its own thread after this.
            lock (this)
            {
                bIsUpdating = false;
            }
           
           
        }
        /// <summary>
        /// Looks for a cached package named after its MD5 in the HYUpdate folder of the user temp
        /// path. It returns true only if the file exists and its content hash matches, ignoring
        /// case.
        /// </summary>
        private bool hasDownLoadFile(string sMd5)
        {
            string path = System.IO.Path.GetTempPath();
            if (!File.Exists(path +"\\HYUpdate\\" + sMd5))
            {
                return false;
            }
            return sMd5.ToLower()== tools.File2MD5(path + "\\HYUpdate\\" + sMd5).ToLower();
        }
        /// <summary>
        /// 开始更新
        /// </summary>
        public void toUpdate()
        {
            // Set before the worker thread starts, so the window moves to the download state at
            // once.
            curStep = UpdateStep.UPDATE_STEP_DOWNLOAD;
            new Thread(() => {
                // A forced update (type 2) cannot be closed while the work runs.
                if (_param.vPackeageDate.iIsUpdateType == 2)
                {
                    bCloseEnable = false;
                }
                try
                {
                    // The local version is checked again inside the worker, because toUpdate can
                    // also be called directly and not only through start. If the version is
                    // present, it is recorded, reported as a setup success and the run ends in
                    // NOUPDATE.
                    if (tools.checkLocalHasVersion(_param.vPackeageDate.sNewVersion, _param.vPackeageDate.sFileMd5,_param.configSavePath))
                    {
                        curStep = UpdateStep.UPDATE_STEP_NOUPDATE;
                        Report.ReportUpdateResult(Report.UpdateResult.SetupSuccess, _param.vPackeageDate.iRuleId, _param.iIsTestEnv, _param.sZenterixUA, _param.sGuid, _param.lUid);
                        LogUtils.LogInfo(string.Format("Update bIsUserClick={0},iIsUpdateType={1},localVer={2},newVerion={3} local has new version,do not need update", _param.bIsUserClick,_param.vPackeageDate.iIsUpdateType,_param.srcVersion,_param.vPackeageDate.sNewVersion),"Update");
                        tools.updateInfo(_param.vPackeageDate.sNewVersion, _param.vPackeageDate.sFileMd5, _param.sSavePath, _param.configSavePath);
                        HyQualityReport.updateQuality(HyQualityReport.UpdateResultStatu.kShowNotNeedUpdate, "pc.hypcexe.kiwi.base.view");
                        return;
                    }
                    else if(!tools.isDiskLargeEnough(_param.configSavePath))
                    {
                        // The disk space check on the config path failed. The run stops in FAILED
                        // with this notice before anything is downloaded.
                        sErrorNotice = "磁盘分区空间不足，请准备足够的再重试!";
                        curStep = UpdateStep.UPDATE_STEP_FAILED;
                        Report.ReportUpdateResult(Report.UpdateResult.SetupFaild, _param.vPackeageDate.iRuleId, _param.iIsTestEnv, _param.sZenterixUA, _param.sGuid, _param.lUid);
                        HyQualityReport.updateQuality(HyQualityReport.UpdateResultStatu.kNotEnoughSpace, "pc.hypcexe.kiwi.base.view");
                        LogUtils.LogInfo(string.Format("Update bIsUserClick={0},iIsUpdateType={1},localVer={2},newVerion={3} not enough disk space", _param.bIsUserClick, _param.vPackeageDate.iIsUpdateType, _param.srcVersion, _param.vPackeageDate.sNewVersion), "Update");
                        return;
                    }
                    curStep = UpdateStep.UPDATE_STEP_DOWNLOAD;
                    int iCode;
                    // A verified cached package skips the whole download branch and goes straight
                    // to the existence check below.
                    if (!hasDownLoadFile(_param.vPackeageDate.sFileMd5))
                    {
                        this.iDownloadPos = 0;
                        // The download goes to a fresh temp file and is moved into the cache only
                        // after its MD5 matches.
                        string sFileName = System.IO.Path.GetTempFileName();
                        // tools.downloadFile returns 0 on success; any other code fails the run.
                        // Its last argument is true only for a silent type 3 update that the user
                        // did not ask for.
                        if ((iCode = tools.downloadFile(_param.vPackeageDate.sAppUrl, sFileName, (long step, long allstep) =>
                        {
                            // Float division avoids integer truncation. For example, step 512 of
                            // 2048 gives 25. Step 10 of 2048 gives 0.49, cast to 0, and the next
                            // line lifts it to 1 so the percent text replaces the starting text.
                            this.iDownloadPos = (int)((float)step / allstep * 100);
                            this.iDownloadPos = this.iDownloadPos == 0 ? 1 : this.iDownloadPos;
                        }, !_param.bIsUserClick && _param.vPackeageDate.iIsUpdateType == 3)) != 0)
                        {
                            sErrorNotice = "下载失败，请重试!";
                            curStep = UpdateStep.UPDATE_STEP_FAILED;
                            Report.ReportUpdateResult(Report.UpdateResult.DownloadFaild, _param.vPackeageDate.iRuleId, _param.iIsTestEnv, _param.sZenterixUA, _param.sGuid, _param.lUid);
                            LogUtils.LogError(string.Format("Update bIsUserClick={0},iIsUpdateType={1},localVer={2},newVerion={3} download update failed."
                                , _param.bIsUserClick, _param.vPackeageDate.iIsUpdateType, _param.srcVersion, _param.vPackeageDate.sNewVersion), "Update");
                            
                            HyQualityReport.updateQuality(HyQualityReport.UpdateResultStatu.kDownloadFail, "pc.hypcexe.kiwi.base.view");
                            return;
                        }
                        // Compares hashes ignoring case. On a mismatch the temp file is deleted,
                        // with delete errors ignored, and the run fails as a download failure.
                        if (_param.vPackeageDate.sFileMd5.ToLower() != tools.File2MD5(sFileName).ToLower())
                        {
                            try
                            {
                                System.IO.File.Delete(sFileName);
                            }
                            catch
                            {

                            }
                            sErrorNotice = "下载失败，请重试!";
                            curStep = UpdateStep.UPDATE_STEP_FAILED;
                            Report.ReportUpdateResult(Report.UpdateResult.DownloadFaild, _param.vPackeageDate.iRuleId, _param.iIsTestEnv, _param.sZenterixUA, _param.sGuid, _param.lUid);
                            LogUtils.LogError(string.Format("Update bIsUserClick={0},iIsUpdateType={1},localVer={2},newVerion={3} download update failed.md5 mismatch"
                                , _param.bIsUserClick, _param.vPackeageDate.iIsUpdateType, _param.srcVersion, _param.vPackeageDate.sNewVersion), "Update");

                            HyQualityReport.updateQuality(HyQualityReport.UpdateResultStatu.kDownloadFail, "pc.hypcexe.kiwi.base.view");
                            return;
                        }
                        // Moves the verified file into the cache directory under its MD5 name,
                        // replacing any old copy. Copy or delete errors are swallowed here; the
                        // existence check below then stops the run if the copy is missing.
                        if (!System.IO.Directory.Exists(tools.getTempDirectory()))
                        {
                            System.IO.Directory.CreateDirectory(tools.getTempDirectory());
                        }
                        if (System.IO.File.Exists(tools.getTempDirectory() + "\\" + _param.vPackeageDate.sFileMd5))
                        {
                            System.IO.File.Delete(tools.getTempDirectory() + "\\" + _param.vPackeageDate.sFileMd5);
                        }
                        try
                        {
                            System.IO.File.Copy(sFileName, tools.getTempDirectory() + "\\" + _param.vPackeageDate.sFileMd5);
                            System.IO.File.Delete(sFileName);
                        }
                        catch
                        {

                        }
                        

                        LogUtils.LogInfo(string.Format("Update bIsUserClick={0},iIsUpdateType={1},localVer={2},newVerion={3} download update sucess."
                                , _param.bIsUserClick, _param.vPackeageDate.iIsUpdateType, _param.srcVersion, _param.vPackeageDate.sNewVersion), "Update");
                        // Reports success for the download stage only; setup success is reported
                        // after extraction.
                        Report.ReportUpdateResult(Report.UpdateResult.Success, _param.vPackeageDate.iRuleId, _param.iIsTestEnv, _param.sZenterixUA, _param.sGuid, _param.lUid);
                    }

                    // Both the fresh-download path and the cached-file path meet here, and both
                    // need the package in the cache directory.
                    if (!System.IO.File.Exists(tools.getTempDirectory() + "\\" + _param.vPackeageDate.sFileMd5))
                    {
                        sErrorNotice = "下载失败，请重试!";
                        curStep = UpdateStep.UPDATE_STEP_FAILED;
                        LogUtils.LogError(string.Format("Update bIsUserClick={0},iIsUpdateType={1},localVer={2},newVerion={3} download update failed.download file not exist"
                               , _param.bIsUserClick, _param.vPackeageDate.iIsUpdateType, _param.srcVersion, _param.vPackeageDate.sNewVersion), "Update");
                        return;
                    }


                    // Before extracting, this resets progress and kills processes running from the
                    // save path, except this updater's own executable, so their files can be
                    // overwritten.
                    curStep = UpdateStep.UPDATE_STEP_UNCOMPRESS;
                    this.iUncompressPos = 0;
                    tools.killProcessByForder(_param.sSavePath, new List<string>() { Process.GetCurrentProcess().MainModule.FileName });
                    // Extracts the cached package into the save path. A return code of 0 means
                    // success, and the last argument is true here but false for the second archive
                    // below.
                    iCode = tools.uncompressFile(tools.getTempDirectory() + "\\" + _param.vPackeageDate.sFileMd5, _param.sSavePath, (long step, long allstep) =>
                    {
                        this.iUncompressPos = (int)((float)step / allstep * 100);
                        this.iUncompressPos = this.iUncompressPos == 0 ? 1 : this.iUncompressPos;
                    }, true);

                    // When the main extraction succeeds and the extracted tree contains
                    // Repair\dotnet.7z, that archive is also extracted into the save path. It
                    // reuses iUncompressPos, so the progress text restarts from that archive's own
                    // counts.
                    if(iCode == 0 && File.Exists(_param.sSavePath + "\\Repair\\dotnet.7z"))
                    {
                        iCode = tools.uncompressFile(_param.sSavePath + "\\Repair\\dotnet.7z", _param.sSavePath, (long step, long allstep) =>
                         {
                             this.iUncompressPos = (int)((float)step / allstep * 100);
                             this.iUncompressPos = this.iUncompressPos == 0 ? 1 : this.iUncompressPos;
                         }, false);
                    }
                   
                    // Reached with 0 only if every extraction that ran succeeded. The new version
                    // is recorded, an empty marker file named after the MD5 is created in the save
                    // path if absent, and the step becomes SUCCESSED.
                    if (iCode == 0)
                    {
                        try
                        {
                            tools.updateInfo(_param.vPackeageDate.sNewVersion, _param.vPackeageDate.sFileMd5, _param.sSavePath, _param.configSavePath);
                            if (!File.Exists(_param.sSavePath + "\\" + _param.vPackeageDate.sFileMd5))
                            {
                                File.Create(_param.sSavePath + "\\" + _param.vPackeageDate.sFileMd5).Close();
                            }
                            curStep = UpdateStep.UPDATE_STEP_SUCCESSED;
                            // Cleanup and reporting after install. Any exception here is swallowed
                            // and the SUCCESSED step stays.
                            try
                            {
                                
                                // Keeps the source version, the new version and the updater's own
                                // base directory, all lowercased, while pruning old versions down
                                // to iMaxVersionCount.
                                tools.clearOldVersion(_param.iMaxVersionCount, _param.configSavePath,new List<string>() { _param.srcVersion.ToLower(), _param.vPackeageDate.sNewVersion.ToLower(), AppDomain.CurrentDomain.BaseDirectory.ToLower() });
                                
                                Report.ReportUpdateResult(Report.UpdateResult.SetupSuccess, _param.vPackeageDate.iRuleId, _param.iIsTestEnv, _param.sZenterixUA, _param.sGuid, _param.lUid);
                                HyQualityReport.updateQuality(HyQualityReport.UpdateResultStatu.kSuccess, "pc.hypcexe.kiwi.base.view");
                                LogUtils.LogInfo(string.Format("Update bIsUserClick={0},iIsUpdateType={1},localVer={2},newVerion={3} uncompress sucess."
                                , _param.bIsUserClick, _param.vPackeageDate.iIsUpdateType, _param.srcVersion, _param.vPackeageDate.sNewVersion), "Update");
                                // Refreshes the pinned taskbar shortcut only for start modules
                                // whose file name ends with the suffix checked here.
                                foreach (string startModule in _param.vStartModule)
                                {
                                    if (startModule.ToLower().EndsWith("voco.exe"))
                                    {
                                        tools.updateShotcutFileInfo(_param.sSavePath + "\\" + startModule, Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Microsoft\Internet Explorer\Quick Launch\User Pinned\TaskBar");
                                    }
                                }
                                // If a non-empty post-update batch file exists, it is started
                                // hidden with the save path and setup path as quoted arguments.
                                // The batch file is deleted whether or not it was run. The started
                                // process is not waited on.
                                if (File.Exists(_param.sSavePath + "\\client\\hy_update_finsh_config.bat"))
                                {
                                    FileInfo hy_update_finsh_config = new FileInfo(_param.sSavePath + "\\client\\hy_update_finsh_config.bat");
                                    if (hy_update_finsh_config.Length > 0)
                                    {
                                        Process p = new Process();
                                        p.StartInfo.FileName = _param.sSavePath + "\\client\\hy_update_finsh_config.bat";
                                        p.StartInfo.Arguments = "\"" + _param.sSavePath + "\"  \"" + _param.sSetupPath + "\"";
                                        p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                                        p.StartInfo.CreateNoWindow = true;
                                        p.Start();
                                    }

                                    File.Delete(_param.sSavePath + "\\client\\hy_update_finsh_config.bat");
                                }

                            }
                            catch
                            {

                            }
                            return;
                        }
                        catch
                        {
                            return;
                        }
                    }
                    // Reached when the main extraction or the extra archive returned a nonzero
                    // code.
                    sErrorNotice = "解压文件失败，请重试!";
                    curStep = UpdateStep.UPDATE_STEP_FAILED;
                    Report.ReportUpdateResult(Report.UpdateResult.SetupFaild, _param.vPackeageDate.iRuleId, _param.iIsTestEnv, _param.sZenterixUA, _param.sGuid, _param.lUid);
                    LogUtils.LogError(string.Format("Update bIsUserClick={0},iIsUpdateType={1},localVer={2},newVerion={3} uncompress  failed."
                    , _param.bIsUserClick, _param.vPackeageDate.iIsUpdateType, _param.srcVersion, _param.vPackeageDate.sNewVersion), "Update");

                    HyQualityReport.updateQuality(HyQualityReport.UpdateResultStatu.kUnZipFail, "pc.hypcexe.kiwi.base.view");
                    return;
                }
                catch (System.Exception e)
                {
                    // Any exception stops the run after it is logged; curStep keeps whatever value
                    // it had reached.
                    LogUtils.LogError("Update Expection:" + e.ToString(), "Update");
                }
                finally
                {
                    // Runs on every exit from the try, including the early returns. In a silent
                    // run the window is hidden, so the process exits; when the window is visible,
                    // the user stays to see the result.
                    if(! wnd.IsVisible)
                        finish(0);
                }
                return;
            }).Start();
        }
        
        /// <summary>
        /// 直到关闭目录下的所有进程
        /// </summary>
        public void killProcess()
        {
            // Kills processes running from each folder given in the launch parameter, except this
            // updater's own executable.
            string without = Process.GetCurrentProcess().MainModule.FileName;// 排除掉当前进程
          
            foreach (string folder in _param.vWillExitContentForder)
            {
                tools.killProcessByForder(folder, new List<string>() { without });
            }
           
        }
        /// <summary>
        /// Tries the start modules in order under the given folder, each with the /update_start
        /// argument. It returns true at the first one that exists and starts, and false when none
        /// does.
        /// </summary>
        private bool startProcess(string path)
        {
            foreach(string module in _param.vStartModule)
            {
                Process p = new Process();
                p.StartInfo = new ProcessStartInfo() { FileName = path + "\\" + module, Arguments = "/update_start" };
                if(File.Exists(p.StartInfo.FileName) && p.Start())
                {
                    LogUtils.LogInfo(String.Format("Update bIsUserClick={0},iIsUpdateType={1},localVer={2},newVerion={3} start process {4} success.", _param.bIsUserClick, _param.vPackeageDate.iIsUpdateType, _param.srcVersion, _param.vPackeageDate.sNewVersion,p.StartInfo.FileName), "Update");
                    return true;
                        
                }
            }
            return false;
        }
        /// <summary>
        /// 启动新版本
        /// </summary>
        public void startNewVersion()
        {
            // Hides the window and stops the listed processes, then tries the setup path first and
            // falls back to the save path. It exits through finish(0) whether or not a start
            // succeeded.
            wnd?.Hide();
            killProcess();
            if(!startProcess(_param.sSetupPath))
            {
                startProcess(_param.sSavePath);
            }
            
            finish(0);
        }

        #region import
        /// <summary>
        /// 创建事件内核对象
        /// </summary>
        [DllImport("Kernel32.dll")]
        private static extern IntPtr CreateEvent([System.Runtime.InteropServices.In] IntPtr lpEventAttributes, [System.Runtime.InteropServices.In] bool bManualReset, [System.Runtime.InteropServices.In] bool bInitialState, [System.Runtime.InteropServices.In] string lpName);
        /// <summary>
        /// 等待
        /// </summary>
        [DllImport("Kernel32.dll")]
        private static extern int WaitForSingleObject(IntPtr hHandle, int dwMilliseconds);

        [DllImport("Kernel32.dll")]
        private static extern int SetEvent(IntPtr hEvent);

        [DllImport("Kernel32.dll")]
        private static extern bool ResetEvent(IntPtr hEvent);

        #endregion

        /// <summary>
        /// 结束
        /// </summary>
        public void finish(int iCode)
        {
            // Returns at once; the exit happens on a task. After a one-second delay the mutex is
            // closed, so a later updater for the same project can create it, and the process ends
            // with iCode.
            System.Threading.Tasks.Task.Factory.StartNew(() => {
                Task.Delay(1000).Wait();
                _mutex?.Close();
                System.Environment.Exit(iCode);
            });
           
        }

        public void toRunConfig(string sVersionPath)
        {
            if(File.Exists(sVersionPath+"\\toConfig.bat"))
            {
                
            }
        }
    }
}
