/*
 * Collects a feedback category, an optional contact number and a description, builds a
 * query-string request to the feedback service, and sends it on a thread-pool thread so the dialog
 * can close at once. SendBtn_Click assembles the URL and passes it to ReqFeedBackHttp.
 * ReqFeedBackHttp calls HttpPost, pulls result, fbId and description out of the reply with
 * GetArribute, and reports the outcome through ShowResultToast on the UI thread. A result of "1"
 * with a non-empty fbId also starts a log upload tagged with that id. The MainVM given to the
 * constructor supplies the login uid and the message box, and the worker may read it after the
 * dialog has closed.
 */
using System;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Net;
using System.IO;
using Voco.ViewModel;
using UICore;
using Voco.Shared;
using Voco.Shared.Log;
using Log = Voco.Shared.Log;

namespace Voco.Pages.Title
{
    /// <summary>
    /// FeedbackDialog.xaml 的交互逻辑
    /// </summary>
    public partial class FeedbackDialog : SWWindow
    {
        /// <summary>
        /// Sent unescaped as the fbType query value.
        /// </summary>
        private string Problem { get; set; } = "其他";
        /// <summary>
        /// The lock guards only the queuing call in ReqFeedBackHttp; the queued work itself runs
        /// outside it.
        /// </summary>
        private readonly Object obj = new Object();

        /// <summary>
        /// Read here when the URL is built, and again on the pool thread when the result is logged
        /// and shown.
        /// </summary>
        public MainVM vm;
        public FeedbackDialog(MainVM mainvm)
        {
            InitializeComponent();
            vm = mainvm;
            this.Loaded += FeedbackDialog_Loaded;
        }

        private void FeedbackDialog_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Failures here are swallowed so that the dialog still opens.
                this.MinimizeButton.Visibility = System.Windows.Visibility.Hidden;
                this.MaximizeButton.Visibility = System.Windows.Visibility.Hidden;
            }
            catch
            {
            }      
        }

        private void SendBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                long uid = vm.lLoginUid;
                string uidString = uid.ToString();

                // With no contact entered, the ssid parameter is "0"; otherwise the typed text
                // gets the fixed prefix, e.g. 12345 becomes the prefix followed by 12345 before
                // escaping.
                string qq = "0";

                if (QQText.Text != "")
                {
                    qq = "QQ" + QQText.Text;
                }

                string mproblemDesc = problemDesc.Text; //问题描述

                // An empty description is replaced by "1", so fbDetails is never blank;
                // whitespace-only text is kept as typed.
                if (string.IsNullOrEmpty(mproblemDesc))
                {
                    mproblemDesc = "1";
                }

                // Appends the OS version and machine id, e.g. "crash, OS:<os> MID:<id>"; this
                // enriched text is what is sent and logged, while ReqFeedBackHttp is handed the
                // raw box text.
                mproblemDesc =
                    string.Format(
                        "{0}, OS:{1} MID:{2}", mproblemDesc,
                        ManagentTools.GetOsVersion(), ManagentTools.GetMachineId());


                string appVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

                string data = "fbType=" + Problem + "&fbDetails=" + Uri.EscapeDataString(mproblemDesc) + "&uid=" + uidString + "&appVersion=" +
                    appVersion + "&deviceType=8&appId=" + "2300" + "&anchorId=0" + "&ssid=" + Uri.EscapeDataString(qq);

                // Every field travels in the URL query; HttpPost is later called with an empty
                // body.
                string uri = Log.Utils.m_sFeedbackUrl + "addFeedBack?" + data;

                Log.Utils.Info("MainWindow", mproblemDesc, Log.Utils.LogCategory.YYGuanJia);

                // Returns right after queuing the request, so Close runs without waiting for the
                // network reply.
                ReqFeedBackHttp(uri, Problem, problemDesc.Text);

                this.Close();

            }
            catch (Exception ex)
            {
                
            }
            
        }

        /// <summary>
        /// The URL is passed as the work item's state. Exceptions inside the worker are logged by
        /// the worker itself, because the outer catch only sees failures of the queuing call.
        /// </summary>
        public void ReqFeedBackHttp(string url, string id, string context)
        {
            try
            {
                lock (obj)
                {
                    ThreadPool.QueueUserWorkItem(new WaitCallback((state) =>
                    {
                        try
                        {
                            string feedbackurl = state as string;
                            // A null or empty URL makes the worker do nothing, and no message is
                            // shown.
                            if (!string.IsNullOrEmpty(feedbackurl))
                            {
                                // HttpPost returns "" on any failure, and every later parse then
                                // yields "", which ShowResultToast reports as failure.
                                string sReceive = FeedbackDialog.HttpPost(feedbackurl, "");
                                Log.Utils.Info("MainWindow", string.Format("fbid: {0}", sReceive), Log.Utils.LogCategory.YYGuanJia);

                                // A reply such as {"result":1,"fbId":"ab","description":"ok"}
                                // yields "1", "ab" and "ok"; a missing key comes back as "".
                                string result = GetArribute(sReceive, "result");
                                string fbId = GetArribute(sReceive, "fbId");
                                string description = GetArribute(sReceive, "description");

                                ShowResultToast(result);

                                // The log upload runs only when the service reports success and
                                // also returns an id.
                                if (result == "1" && !string.IsNullOrEmpty(fbId))
                                {
                                    Log.Utils.UploadLog(fbId);
                                }


                                // The uid is read again here on the pool thread, so it reflects
                                // the login state at reply time.
                                long lLoginUid = vm.lLoginUid;
                                string loginfo = string.Format("{0},uid={1},fbId={2},result={3},description={4}", "用户主动发送反馈结果", lLoginUid, fbId, result, description);
                                Utils.Info("MainWindow", loginfo, Utils.LogCategory.YYGuanJia);

                            }
                        }
                        catch (Exception err)
                        {
                            Log.Utils.Error("MainWindow", "ReqFeedBackHttp ThreadPool.QueueUserWorkItem " + err.Message.ToString(), Log.Utils.LogCategory.YYGuanJia);
                        }
                    }), url);
                }         

            }
            catch (Exception ex)
            {
                Log.Utils.Error("MainWindow", "ReqFeedBackHttp " + ex.Message.ToString(), Log.Utils.LogCategory.YYGuanJia);

            }
        }

        /// <summary>
        /// Marshals to the UI thread because this is called from the pool thread. Empty and "0"
        /// are treated as failure; "1" and any other value show a success text.
        /// </summary>
        private void ShowResultToast(string result)
        {
            try
            {
                UIHelper.InvokeOnUIAsync(() =>
                {
                    try
                    {
    
                        if (string.IsNullOrEmpty(result))
                        {
                            vm.SharedServer.MessageBox("提交反馈失败", "提示");
                        }
                        else if (result == "0")
                        {
                            vm.SharedServer.MessageBox("提交反馈失败\n请检查是否提交过于频繁", "提示");
                        }
                        else if (result == "1")
                        {
                            vm.SharedServer.MessageBox("提交反馈成功", "提示");
                        }
                        else
                        {
                            vm.SharedServer.MessageBox("反馈成功", "提示");
                        }
                    }
                    catch { }
                });
            }
            catch
            { }
        }
        
        /// <summary>
        /// Sends a form-urlencoded POST and returns the whole response body decoded as UTF-8; any
        /// exception is logged and "" is returned.
        /// </summary>
        public static string HttpPost(string url, string postDataStr)
        {
            try
            {
                HttpWebRequest httpWbrequest = (HttpWebRequest)WebRequest.Create(url);
                httpWbrequest.Method = "POST";
                httpWbrequest.ContentType = "application/x-www-form-urlencoded";
                httpWbrequest.ContentLength = Encoding.UTF8.GetByteCount(postDataStr);
                StreamWriter st = new StreamWriter(httpWbrequest.GetRequestStream(), Encoding.GetEncoding("gb2312"));
                st.Write(postDataStr);
                st.Close();
                // GetResponse throws a WebException for error status codes, which ends in the
                // catch and the "" result.
                Stream requestStream = httpWbrequest.GetResponse().GetResponseStream();
                StreamReader sr = new StreamReader(requestStream, Encoding.GetEncoding("utf-8"));
                string output = sr.ReadToEnd();
                sr.Close();
                requestStream.Close();
                return output;
            }
            catch (Exception ex)
            {
                Log.Utils.Error("MainWindow", "HttpPost error:" + ex.Message + "]", Log.Utils.LogCategory.YYGuanJia);

            }
            return "";
        }

        /// <summary>
        /// A plain text scan, not a JSON parser: it finds the first "key": occurrence, drops every
        /// quote in the rest, and returns the text up to the next comma, or up to the next closing
        /// brace when no comma follows. For {"result":1,"fbId":"ab"} and key fbId, the rest is
        /// "ab"} and becomes ab} once the quotes are removed; with no comma the brace at index 2
        /// ends it, giving ab.
        /// </summary>
        public static string GetArribute(string json, string key)
        {
            try
            {
                key = string.Format("\"{0}\":", key);
                // A null json throws here and the catch returns "".
                int idx = json.IndexOf(key);
                if (idx < 0)
                {
                    return "";//未找到
                }
                // Any space after the colon is kept, and a comma inside a string value cuts the
                // value at that comma.
                json = json.Substring(idx + key.Length);
                json = json.Replace("\"", "");
                idx = json.IndexOf(",");
                if (idx < 0)
                {
                    idx = json.IndexOf("}");//对于最后一个属性body
                }
                if (idx < 0)
                {
                    return ""; //error
                }
                return json.Substring(0, idx);
            }
            catch
            {
                return "";
            }
        }
    }
}
