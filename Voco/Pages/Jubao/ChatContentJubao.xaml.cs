/*
 * Shows a modal dialog that reports a chat message, temporary message, post, comment or voice-seat
 * member to the server. The public static toShow methods fill in only the ids that apply, set the
 * rest to 0, pick the report type and all go through _toShowJubao. _toShowJubao opens the login
 * window instead of the dialog when no one is logged in. The constructor stores the ids, requests
 * the reason list on the shared view model and shows a fresh four-digit check code. When a media
 * URL is given, the player opens it muted only to learn its length. clicked checks the reason and
 * the code, sends the report and closes the dialog without waiting for the reply.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Voco.ViewModel;
using LORREVIA;

namespace Voco.Pages.Jubao
{
    /// <summary>
    /// ChatContentJubao.xaml 的交互逻辑
    /// </summary>
    public partial class ChatContentJubao : UICore.SWWindow
    {
        /// <summary>
        /// Target ids passed unchanged to sendJubaoDetail; each entry point sets the ids that do
        /// not apply to its report type to 0.
        /// </summary>
        private long _lRoomId;
        private long _lChannelId;
        private long _lMsgId;
        private long _lPostId;
        private long _lCommentId;
        private long _lUid;
        /// <summary>
        /// When non-empty, the media is opened in the dialog and sent with the report, paired with
        /// its length in seconds.
        /// </summary>
        private string _sMediaUrl;

        private int   _iMsgType;
        /// <summary>
        /// Raw message payload, supplied only by toShowAudioChatJubao; null otherwise and forwarded
        /// as is.
        /// </summary>
        private List<byte> _vContent;
        /// <summary>
        /// Media length in seconds; it stays 60 if the player never reports a duration. It is sent
        /// truncated to whole seconds, so 12.7 becomes 12.
        /// </summary>
        private double _lVideoTime = 60;

        public ChatContentJubao(long lRoomId, long lChannelId, long lMsgId, long lPostId, long lCommentId, long lUid, EReportType iReportType, String sMediaUrl = null, Int32 iMsgType = 0, List<byte> vContent = null)
        {
            // _random is an instance field that starts null, so each dialog creates its own
            // generator here, before _getCode needs it.
            if (_random == null)
            {
                // The seed is the current time in whole seconds, reduced modulo int.MaxValue so
                // the cast to int cannot overflow. Two dialogs seeded in the same second draw the
                // same codes.
                _random = new Random((int)(TimeSpan.FromTicks(DateTime.Now.Ticks).TotalSeconds % int.MaxValue));
            }

            try
            {
                this._lRoomId = lRoomId;
                this._lChannelId = lChannelId;
                this._lMsgId = lMsgId;
                this._lPostId = lPostId;
                this._lCommentId = lCommentId;
                this._lUid = lUid;
                this._iReportType = iReportType;
                this._sMediaUrl = sMediaUrl;
                this._vContent = vContent;
                this._iMsgType = iMsgType;

                // The dialog binds to the shared view model, and the report reasons are requested
                // before the controls are built.
                this.DataContext = App.Ins.g_vm;
                App.Ins.g_vm.getJubaoReasons();

                InitializeComponent();

                // The first check code is shown as soon as the controls exist.
                this.code.Text = _getCode();

                this.Loaded += new RoutedEventHandler((object e, RoutedEventArgs s) =>
                {
                    try
                    {
                        //默认不支持最大化和最小化操作
                        this.MaximizeButton.Visibility = Visibility.Collapsed;
                        this.MinimizeButton.Visibility = Visibility.Collapsed;

                        // The captured constructor argument decides this. Playback starts muted
                        // only so the player opens the media; VideoPlayer_MediaOpened then records
                        // the length and stops it.
                        if (!String.IsNullOrEmpty(sMediaUrl))
                        {
                            VideoPlayer.Source = new Uri(sMediaUrl);
                            VideoPlayer.IsMuted = true;
                            VideoPlayer.Play();
                        }
                    }
                    catch { }
                });
            }
            catch { }
        }

        /// <summary>
        /// Builds four decimal digits as text. Next() is never negative, so Next() % 10 is 0 to 9.
        /// For example, draws of 1234567, 42, 9 and 80 give "7290". Leading zeros are kept because
        /// digits are concatenated, and any failure yields "".
        /// </summary>
        private String _getCode()
        {
            try
            {
                string code = "";
                for (int i = 0; i < 4; ++i)
                {
                    int m = _random.Next() % 10;
                    code += m.ToString();
                }

                return code;
            }
            catch { }
            return "";
        }

        private void clicked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Checks run in order and only the first failure is shown: no reason chosen, then
                // a typed code that differs from the shown one. The comparison is exact text.
                if (inputReason.SelectedIndex == -1)
                {
                    this.Notice.Text="请选择举报原因";
                }
                else if (inputCode.Text != code.Text)
                {
                    this.Notice.Text = "验证码输入不正确";
                }
                else
                {
                    this.Notice.Text = "";
                }

                // Notice doubles as the validation result: any text left in it stops the submit.
                if (this.Notice.Text.Length > 0)
                {
                    return;
                }

                var vmodel = App.Ins.g_vm;
                // The callback marshals to the application dispatcher before showing anything. Its
                // message boxes are owned by the main window because this dialog has closed by the
                // time a reply arrives.
                vmodel.NetworkServer.sendJubaoDetail(
                  this._lRoomId,
                  this._lChannelId,
                  this._lMsgId,
                  this._lPostId,
                  this._lCommentId,
                  this._lUid,
                  inputContent.Text,
                  this._iReportType,
                  (int)inputReason.SelectedValue,
                  !String.IsNullOrEmpty(_sMediaUrl) ? new List<Tuple<String, Int64>>() { new Tuple<string, long>(_sMediaUrl, (Int64)_lVideoTime)}: null,
                  _iMsgType,
                  _vContent,
                      (LORREVIA.ReportContentRsp rsp) =>
                      {
                          // A non-empty server message replaces the generic text; no reply at all
                          // means the report was not sent.
                          if(rsp != null && rsp.sMsg.Length > 0)
                          {
                              System.Windows.Application.Current.Dispatcher.InvokeAsync(() =>
                              {
                                  App.Ins.g_vm.SharedServer.MessageBox(rsp.sMsg, "提示", System.Windows.Application.Current.MainWindow);
                              });
                          }
                          else
                          {
                              System.Windows.Application.Current.Dispatcher.InvokeAsync(() => App.Ins.g_vm.SharedServer.MessageBox(rsp == null ? "举报提交失败" : "举报已提交", "提示", System.Windows.Application.Current.MainWindow));
                          }
                      });
                // Closing right after sending ends ShowDialog in _toShowJubao; the outcome is
                // announced later by the callback.
                this.Close();
            }
            catch { }
        }

        /// <summary>
        /// Replaces the check code, so whatever is typed in inputCode must now match the new value.
        /// </summary>
        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.code.Text = _getCode();
            }
            catch { }
        }

        /// <summary>
        /// Opens the fixed rules page in the default browser through the shell.
        /// </summary>
        private void toWebContentClicked(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Starts the browser on a separate thread so the dialog does not wait for the
                // shell; a shell that cannot open the link is caught on that thread.
                new System.Threading.Thread(() => {
                    try
                    {
                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo()
                        {
                            FileName = "https://help.example/rules/pc/index.html#diySetTab=4",
                            UseShellExecute = true
                        });
                    }
                    catch { }
                }).Start();
            }
            catch { }
        }

        /// <summary>
        /// Set by the constructor from the caller's report type and sent with the report.
        /// </summary>
        private EReportType _iReportType = EReportType.REPORT_TYPE_MSG;

        /// <summary>
        /// Reports a message together with its sender uid as REPORT_TYPE_CHAT_MSG. It has no
        /// try/catch of its own; _toShowJubao catches internally.
        /// </summary>
        public static void toShowIMJubao(long lRoomId, long lChannelId, long lMsgId, long lUid, string sMediaUrl = null)
        {
            _toShowJubao(lRoomId, lChannelId, lMsgId, 0, 0, lUid, EReportType.REPORT_TYPE_CHAT_MSG, sMediaUrl);
        }

        public static void toShowChatJubao(long lRoomId, long lChannelId, long lMsgId, String sMediaUrl = null)
        {
            try
            {
                _toShowJubao(lRoomId, lChannelId, lMsgId, 0, 0, 0, EReportType.REPORT_TYPE_MSG, sMediaUrl);
            }
            catch { }
        }

        /// <summary>
        /// The only entry point that passes a message type and raw payload, reported as
        /// REPORT_TYPE_TEMPORARY_MSG.
        /// </summary>
        public static void toShowAudioChatJubao(long lRoomId, long lChannelId, long lMsgId, Int32  iMsgType, List<byte> vContent, String sMediaUrl = null)
        {
            try
            {
                _toShowJubao(lRoomId, lChannelId, lMsgId, 0, 0, 0, EReportType.REPORT_TYPE_TEMPORARY_MSG, sMediaUrl, iMsgType, vContent);
            }
            catch { }
        }

        public static void toShowPostJubao(long lRoomId, long lChannelId, long lPostId, String sMediaUrl = null)
        {
            try
            {
                _toShowJubao(lRoomId, lChannelId, 0, lPostId, 0, 0, EReportType.REPORT_TYPE_POST, sMediaUrl);
            }
            catch { }
        }

        /// <summary>
        /// Sends both the parent post id and the comment id.
        /// </summary>
        public static void toShowCommentJubao(long lRoomId, long lChannelId, long lPosId, long lCommentId, String sMediaUrl = null)
        {
            try
            {
                _toShowJubao(lRoomId, lChannelId, 0, lPosId, lCommentId, 0, EReportType.REPORT_TYPE_COMMENT, sMediaUrl);
            }
            catch { }
        }

        /// <summary>
        /// Reports a user by uid, with no message, post or media.
        /// </summary>
        public static void toShowMaixuJubao(long lRoomId, long lChannelId, long lUid)
        {
            try
            {
                _toShowJubao(lRoomId, lChannelId, 0, 0, 0, lUid, EReportType.REPORT_TYPE_MEDIA_MEMBER);
            }
            catch { }
        }

        /// <summary>
        /// Without a login this shows the login window and returns, so no dialog is created.
        /// Otherwise the dialog is modal and owned by the main window, and this call blocks until
        /// the dialog closes.
        /// </summary>
        public static void _toShowJubao(long lRoomId, long lChannelId, long lMsgId, long lPostId, long lCommentId, long lUid, EReportType iReportType, String sMediaUrl = null, Int32 iMsgType = 0, List<byte> vContent = null)
        {
            try
            {
                if (App.Ins.g_vm.bLogined == false)
                {
                    App.Ins.g_vm.ShowLoginWnd(null);
                    return;
                }

                var jubaoView = new ChatContentJubao(lRoomId, lChannelId, lMsgId, lPostId, lCommentId, lUid, iReportType, sMediaUrl, iMsgType, vContent)
                {
                    Owner = System.Windows.Application.Current.MainWindow
                };
                jubaoView.ShowDialog();
            }
            catch { }
        }

        /// <summary>
        /// Records the real length when the media has one; otherwise _lVideoTime keeps 60. Stop
        /// halts the muted playback started in Loaded.
        /// </summary>
        private void VideoPlayer_MediaOpened(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.VideoPlayer.NaturalDuration.HasTimeSpan)
                {
                    _lVideoTime = this.VideoPlayer.NaturalDuration.TimeSpan.TotalSeconds;
                }
                VideoPlayer.Stop();
            }
            catch { }
        }

        private void inputCode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Only digit keys on either row, Backspace, Delete and Enter pass, and only with
                // no modifier held. Shift+5 or Ctrl+V is swallowed, as are letters, Tab and
                // arrows.
                if ((e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) ||
                   (e.Key >= Key.D0 && e.Key <= Key.D9) ||
                   e.Key == Key.Back ||
                   e.Key == Key.Delete ||
                   e.Key == Key.Enter)
                {
                    // Is Allowed
                    if (e.KeyboardDevice.Modifiers != ModifierKeys.None)
                    {
                        e.Handled = true;
                    }
                }
                else
                {
                    e.Handled = true;
                }
            }
            catch { }
        }

        /// <summary>
        /// Per-dialog generator, created in the constructor before the first _getCode call.
        /// </summary>
        private Random _random = null;
    }
}
