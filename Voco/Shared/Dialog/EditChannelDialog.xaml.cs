/*
 * Lets the user edit a channel request: its name, chat-forbidden flag, password, and a fan-level
 * join condition stored under the "hyfans" key of its extra data. On load the controls are filled
 * from that request. The change handlers then rerun ISConfirmOK, which enables the confirm button
 * only while some control differs from the loaded values. Confirming runs UpdateData, which writes
 * the new values back into editData and sets Result to whether anything changed. Closing with the
 * title button or Escape sets Result to false, and most handlers swallow their own exceptions.
 */
using System.Windows;
using System.Windows.Input;
using System.Text.RegularExpressions;
using System.Net.Http;
using System.Text.Json;
using System.Windows.Controls;
using System.Collections.Generic;
using Voco.ViewModel;
using UICore;

namespace Voco.Shared.Dialog
{
    public partial class EditChannelDialog : SWWindow
    {
        private EditChannelDialogVM vm;
        /// <summary>
        /// The request being edited. It is read at load and for every comparison, and UpdateData
        /// writes the accepted changes into it, so after a confirmed close it holds the new values.
        /// </summary>
        private LORREVIA.EditChannelReq editData;
        /// <summary>
        /// Only the value 2 makes the join-condition grid visible on load.
        /// </summary>
        private long RoomTag;
        public bool ForbiddenCache { get; set; }
        /// <summary>
        /// True only when Confirm_Clicked ran UpdateData and that reported at least one change; the
        /// title button and Escape set it to false.
        /// </summary>
        public bool Result { get; set; } = false;
        public string ChannelNameCache { get; set; } = "";

        public EditChannelDialog(LORREVIA.EditChannelReq req, long tag)
        {
            editData = req;
            RoomTag = tag;
            InitializeComponent();
            this.Loaded += EditChannelDialog_Loaded;
        }

        private void EditChannelDialog_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (RoomTag == 2L)
                    GridCondition.Visibility = Visibility.Visible;
                MaximizeButton.Visibility = Visibility.Collapsed;
                MinimizeButton.Visibility = Visibility.Collapsed;
                // 因为初始化时，Height是整数
                // 然后InitContentView方法中最后一步才是将Height设置为浮点数，因此主动改变Height以触发尺寸刷新，触发布局刷新
                // height 为default 会导致4k下奇怪的问题，这里先取当前height
                // https://learn.microsoft.com/en-us/dotnet/desktop/wpf/graphics-multimedia/wpf-graphics-rendering-optimization?view=netframeworkdesktop-4.8#output-depends-on-the-dpi-settings-of-the-system
                Height = Height - 1;

                //InitData
                channelName.Text = editData.sChannelName;
                // The flag is stored as an int: 1 loads as checked, and any other value loads as
                // unchecked.
                TSForbidden.IsChecked = editData.iChatForbidden == 1;
                if(string.IsNullOrEmpty(editData.sPassword))
                    TSCheckPwd.IsChecked = false;
                else
                {
                    TSCheckPwd.IsChecked = true;
                    TBPwd.Text = editData.sPassword;
                }
                // A password and a fan condition are never loaded together: when a password
                // exists, the condition switch is forced off even if "hyfans" is present.
                if (TSCheckPwd.IsChecked == true)
                    TSCondition.IsChecked = false;
                else if (editData.mpExtraData.ContainsKey("hyfans"))
                {
                    // int.Parse throws on a non-numeric value, and the outer catch then skips the
                    // rest of the initialization.
                    var iFans = int.Parse(editData.mpExtraData["hyfans"]);
                    if (iFans > 0)
                    {
                        TSCondition.IsChecked = true;
                        // Maps the stored level to a combo index: 1–5 gives 1, 6–10 gives 2, and
                        // 11 or more gives 3. For example, a stored "8" selects index 2. A
                        // positive level never selects index 0.
                        if (iFans >= 1 && iFans < 6)
                            CBFans.SelectedIndex = 1;
                        else if (iFans >= 6 && iFans < 11)
                            CBFans.SelectedIndex = 2;
                        else if (iFans >= 11)
                            CBFans.SelectedIndex = 3;
                    }
                }
            }
            catch 
            {
            }
        }

        protected override void OnCloseButtonClicked()
        {
            Result = false;
            Close();
        }
        #region Confirm按键事件
        private void Confirm_Clicked(object sender, RoutedEventArgs e)
        {
            try
            {
                // An enabled password switch with an empty box is switched off and the click ends
                // without closing, so the user must confirm again.
                if(TSCheckPwd.IsChecked == true && string.IsNullOrEmpty(TBPwd.Text))
                {
                    TSCheckPwd.IsChecked = false;
                    return;
                }
                // The dialog closes whether or not UpdateData found a change; Result records which
                // case it was.
                Result = UpdateData();
                Close();
            }
            catch 
            {
            }
        }
        #endregion

        #region 其他控件事件
        private void SWWindow_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if(e.Key == Key.Escape)
                {
                    Result = false;
                    Close();
                }
            }
            catch
            {
            }
        }
        private void ChannelName_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                ConfirmButton.IsEnabled = ISConfirmOK();
            }
            catch
            {
            }
        }
        #endregion

        #region 内部方法
        /// <summary>
        /// Returns true at the first control that differs from editData, checking name, forbidden
        /// flag, password, condition switch and fan level in that order. A blank name never counts
        /// as a change, and any exception returns false, which disables the confirm button.
        /// </summary>
        private bool ISConfirmOK()
        {
            try
            {
                if (!string.IsNullOrEmpty(channelName.Text) && editData.sChannelName != channelName.Text)
                    return true;
                int forbidden = (TSForbidden.IsChecked == true) ? 1 : 0;
                if (editData.iChatForbidden != forbidden)
                    return true;
                if (!string.IsNullOrEmpty(editData.sPassword))
                {
                    if (TSCheckPwd.IsChecked == false)
                        return true;
                    if (editData.sPassword != TBPwd.Text)
                        return true;
                }
                else if(TSCheckPwd.IsChecked == true && !string.IsNullOrEmpty(TBPwd.Text))
                {
                    return true;
                }
                // Compares whether the key exists with the switch state. Turning the switch on for
                // a channel without "hyfans", or off for one that has it, counts as a change.
                if(editData.mpExtraData.ContainsKey("hyfans") != TSCondition.IsChecked)
                    return true;
                if(TSCondition.IsChecked == true && editData.mpExtraData.ContainsKey("hyfans"))
                {
                    int fans = int.Parse(editData.mpExtraData["hyfans"]);
                    // This is the inverse of the load mapping: index 1 gives 1, 2 gives 6, and 3
                    // gives 11. Index 0 gives (0-1)*5+1 = -4, which never equals a positive stored
                    // level. For example, a stored "6" loads as index 2 and maps back to 6, so no
                    // change is reported.
                    int nowfans = (CBFans.SelectedIndex - 1) * 5 + 1;
                    if(fans != nowfans)
                        return true;
                }
            }
            catch 
            {
            }
            return false;
        }
        /// <summary>
        /// Applies the control values to editData field by field and returns true if any field
        /// changed. An exception stops the method partway; changes already written stay in
        /// editData, and ret keeps the value reached so far.
        /// </summary>
        private bool UpdateData()
        {
            bool ret = false;
            try
            {
                if (!string.IsNullOrEmpty(channelName.Text) && editData.sChannelName != channelName.Text)
                {
                    editData.sChannelName = channelName.Text;
                    ret = true;
                }
                int forbidden = (TSForbidden.IsChecked == true) ? 1 : 0;
                if (editData.iChatForbidden != forbidden)
                {
                    editData.iChatForbidden = forbidden;
                    ret = true;
                }
                //更新房间密码
                if (TSCheckPwd.IsChecked == true)
                {
                    if (string.IsNullOrEmpty(TBPwd.Text))
                    {
                        editData.iUpdatePassword = 1;
                        editData.sPassword = "";
                        ret = true;
                    }
                    else if(TBPwd.Text != editData.sPassword)
                    {
                        editData.iUpdatePassword = 1;
                        editData.sPassword = TBPwd.Text;
                        ret = true;
                    }
                }
                else if(!string.IsNullOrEmpty(editData.sPassword))
                {
                    editData.iUpdatePassword = 1;
                    editData.sPassword = "";
                    ret = true;
                }
                //更新入会条件
                var cond = (TSCondition.IsChecked == true);
                var have = editData.mpExtraData.ContainsKey("hyfans");
                if (cond)
                {
                    if (have)
                    {
                        // Index 0 with the switch on clears the condition by replacing the whole
                        // extra-data dictionary, so any other keys in it are dropped too.
                        if (CBFans.SelectedIndex == 0)
                        {
                            editData.mpExtraData = new Dictionary<string, string>();
                            ret = true;
                        }
                        else
                        {
                            var oldfans = editData.mpExtraData["hyfans"];
                            // For example, index 3 gives (3-1)*5+1 = 11, which is stored as the
                            // string "11".
                            var newfans = ((CBFans.SelectedIndex - 1) * 5 + 1).ToString();
                            if ( oldfans != newfans)
                            {
                                editData.mpExtraData["hyfans"] = newfans;
                                ret = true;
                            }
                        }
                    }
                    else
                    {
                        if (CBFans.SelectedIndex == 0)
                        {
                            // No condition existed and none was chosen, so ret stays false,
                            // although the dictionary is still replaced with an empty one.
                            editData.mpExtraData = new Dictionary<string, string>();
                        }
                        else
                        {
                            var newfans = ((CBFans.SelectedIndex - 1) * 5 + 1).ToString();
                            editData.mpExtraData.Add("hyfans", newfans);
                            ret = true;
                        }
                    }
                }
                else
                {
                    // The switch is off while "hyfans" exists, so the condition is removed by
                    // replacing the dictionary with an empty one.
                    if(have != cond)
                    {
                        editData.mpExtraData = new Dictionary<string, string>();
                        ret = true;
                    }
                }
            }
            catch
            {
            }
            return ret;
        }
        #endregion

 
        private void OnSwitchCheckForbidden(object sender, RoutedEventArgs e)
        {
            try
            {
                ConfirmButton.IsEnabled = ISConfirmOK();
            }
            catch 
            {
            }
        }

        private void CBFans_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // ConfirmButton is checked for null first, so a call that comes before the field
                // is assigned does nothing.
                if(ConfirmButton != null)
                {
                    ConfirmButton.IsEnabled = ISConfirmOK();
                }
            }
            catch 
            {
            }

        }

        #region 内部控件
        /// <summary>
        /// Matches exactly one word character, meaning a Unicode letter, a digit or an underscore.
        /// </summary>
        Regex rePassword = new Regex(@"^[\w]$");
        #endregion

 
 
        private void TBPassword_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Input is blocked unless its text is a single word character, so a
                // multi-character composition such as an IME commit is rejected whole.
                e.Handled = !rePassword.IsMatch(e.Text);
            }
            catch 
            {
            }
        }

        private void TBPassword_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // 屏蔽空格
                if (e.Key == Key.Space)
                {
                    // Stops spaces at key level, in addition to the text filter above.
                    e.Handled = true;
                }
            }
            catch 
            {
            }
        }
 
        /// <summary>
        /// The command never executes because CanExecute stays false, so this body is empty.
        /// </summary>
        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            //禁止粘贴
        }
 
        /// <summary>
        /// Marks the query handled while CanExecute stays at its default of false, so the bound
        /// command reports that it cannot run and routing stops here.
        /// </summary>
        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            //禁止粘贴
            e.Handled = true;
        }

        private void TBPwd_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if(ConfirmButton != null)
                {
                    ConfirmButton.IsEnabled = ISConfirmOK();
                }
            }
            catch 
            {
            }
        }
    }
}
