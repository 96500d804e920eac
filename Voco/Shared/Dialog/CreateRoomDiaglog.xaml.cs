/*
 * Modal window that either creates a room or joins one, depending on vm.iMode. In create mode,
 * Confirm validates the name and builds RoomInfo from the view model, and in doing so it turns a
 * built-in avatar path into its URL. In join mode, a valid invite link is reduced to its
 * eight-character code and passed to mainVm.DataVM.JumpPlane, and RoomInfo is cleared. Callers
 * read RoomInfo after the window closes; it stays null unless Confirm succeeded. Most clicks also
 * send a usage event through mainVm.ReportEvent, and any exception from that call is ignored.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using UICore;
using Voco.Models;
using Voco.ViewModel;
using Voco.Shared.UIComponent;
using System.IO;
using System.Text.RegularExpressions;

namespace Voco.Shared.Dialog
{
    /// <summary>
    /// CreateRoomDiaglog.xaml 的交互逻辑
    /// </summary>
    public partial class CreateRoomDiaglog : SWWindow
    {
        CreateDialogVM vm;
        MainVM mainVm;
        /// <summary>
        /// A 164 by 164 rectangle with 6-pixel rounded corners, built once and shared by every
        /// dialog instance.
        /// </summary>
        public static RectangleGeometry IconGeometry { get; set; }
     
        static CreateRoomDiaglog()
        {
            try
            {
                IconGeometry = new RectangleGeometry(
                new Rect(0, 0,
                164, 164)
                , 6, 6);
            }
            catch
            {

            }
        }

        public RoomInfo RoomInfo { get; set; }
        /// <summary>
        /// Matches only a string of exactly eight ASCII letters or digits.
        /// </summary>
        private readonly Regex PlaneRegex = new Regex("^[a-zA-Z0-9]{8}$");
        /// <summary>
        /// Only labels with a non-zero iCreateType are offered; if several game-type labels are
        /// offered, the last one becomes the default selection.
        /// </summary>
        public CreateRoomDiaglog(ObservableCollection<RoomLabelInfo> labels, MainVM mainvm)
        {
            InitializeComponent();
            DataContext = vm = new CreateDialogVM();
            vm.vRoomLabels = new ObservableCollection<RoomLabelInfo>();
            mainVm = mainvm;
            foreach (var label in labels)
            {
                if (label.iCreateType != 0)
                {
                    vm.vRoomLabels.Add(label);
                    if (label.iType == (int)LORREVIA.ERoomLabelType.ROOM_LABEL_GAME)
                    {
                        vm.CurRoomLabelInfo = label;
                    } 
                }
            }

            Loaded += CreateRoomDiaglog_Loaded;
        }

        private void CreateRoomDiaglog_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                MinimizeButton.Visibility = Visibility.Collapsed;
                MaximizeButton.Visibility = Visibility.Collapsed;
                Height -= 1;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Closes without touching RoomInfo, so the caller sees no room to create.
        /// </summary>
        protected override void OnCloseButtonClicked()
        {
            Close();
        }

        private void SWWindow_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Enter closes the window without building RoomInfo, so it acts as a cancel rather
                // than a confirm.
                if (e.Key == Key.Enter)
                {
                    this.Close();
                }
            }
            catch { }
        }

        private void Confirm_Clicked(object sender, RoutedEventArgs e)
        {
            try
            {
                mainVm.ReportEvent("usr/click/left_createroom_createroom", "点击左导航/创建房间/立即创建");
            }
            catch
            {

            }
            // Built-in avatars are sent as their remote URL; a user-picked file is not in the
            // table, so its local path is kept as it is.
            var svr = CreateDialogVM.GetDefaultImage(vm.sImage);
            if(string.IsNullOrEmpty(svr))
            {
                svr = vm.sImage;
            }
            bool isPrivate = privateRoom.IsChecked.Value;
            // Names that are empty or only whitespace keep the dialog open after the message.
            if (string.IsNullOrEmpty(vm.sRoomName) || vm.sRoomName.Trim() == "")
            {
                mainVm.MessageBox("房间名不能为空", "提示");
                return;
            }
            // RoomInfo is assigned only after validation passes, so a non-null value means the
            // user confirmed.
            RoomInfo = new RoomInfo()
            {
                iAccessType = isPrivate ? (int)LORREVIA.ERoomAccessType.ROOM_TYPE_PRIVATE : (int)LORREVIA.ERoomAccessType.ROOM_TYPE_PUBLIC,
                sRoomName = vm.sRoomName,
                sRoomDesc = vm.sRoomDesc,
                sRoomImage = svr,
                iRoomLabel=vm.CurRoomLabelInfo.iType
            };
            Close();
        }

        private void OnModifyClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                // This local shadows the field but is the same object, since the constructor set
                // DataContext to it.
                var vm = this.DataContext as CreateDialogVM;
                var path = vm.OpenImageDialog();
                // The limit is 5 × 1024 × 1024 = 5,242,880 bytes. A cancelled dialog returns "",
                // which fails File.Exists and the empty check, so the image stays unchanged.
                if (System.IO.File.Exists(path) && new System.IO.FileInfo(path).Length > 5 * 1024 * 1024)
                {
                    mainVm.MessageBox("图片过大无法设置(最大为5M)", "提示");
                    return;
                }
                if (!String.IsNullOrEmpty(path))
                {
                    vm.sImage = path;
                }
                try
                {
                    mainVm.ReportEvent("usr/click/left_createroom_changepic", "点击左导航/创建房间/图片修改");
                }
                catch { }
            }
            catch { }
        }
        /// 房间分类
        private void OnRoomLableClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the label menu directly below LabelButton; MenuOnClicked closes it again.
                LabelMenu.PlacementTarget = LabelButton;
                LabelMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                LabelMenu.IsOpen = true;
                try
                {
                    mainVm.ReportEvent("usr/click/left_createroom_changeclass", "点击左导航/创建房间/分类选择");
                }
                catch { }
            }
            catch { }
        }

        private void MenuOnClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                LabelMenu.IsOpen = false;
            }
            catch { }
        }

        private void FXTextButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Switches the window to join mode; FXTextButton_Click_1 switches it back to
                // create mode.
                this.Title = "加入房间";
                vm.iMode = 1;
                try
                {
                    mainVm.ReportEvent("usr/click/left_createroom_joinroom", "点击左导航/创建房间/加入房间");
                }
                catch { }
            }
            catch { }
        }

        private void FXTextButton_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Title = "创建房间";
                vm.iMode = 0;
            }
            catch { }
        }

        private void FXTextButton_Click_2(object sender, RoutedEventArgs e)
        {
            // The link must pass IsRoomTicket before its prefix is removed. RoomInfo is then
            // cleared so the caller does not also create a room.
            var txt = UrlTextBox.Text;
            if (!IsRoomTicket(txt))
            {
                mainVm.MessageBox("邀请链接无效", "提示");
                return;
            }
            txt = txt.Replace("https://voco.example/plane/", "");
            mainVm.DataVM.JumpPlane(txt);
            RoomInfo = null;
            Close();
        }
        /// <summary>
        /// The text must be an absolute, well-formed URI that contains the invite prefix. What is
        /// left after removing the prefix must match PlaneRegex. For example, the prefix plus
        /// "Ab12Cd34" leaves eight characters and passes, while a trailing slash leaves nine and
        /// fails.
        /// </summary>
        private bool IsRoomTicket(string txt)
        {
            if (!Uri.IsWellFormedUriString(txt, UriKind.Absolute))
            {
                return false;
            }
            if (txt.Contains("https://voco.example/plane/"))
            {
                txt = txt.Replace("https://voco.example/plane/", "");
                if (PlaneRegex.IsMatch(txt))
                {
                    return true;
                }
            }
           return false;
        }

        /// <summary>
        /// Only reports the click; the checkbox state itself is read when Confirm is clicked.
        /// </summary>
        private void privateRoom_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                mainVm.ReportEvent("usr/click/left_createroom_onlyfriend", "点击左导航/创建房间/仅供朋友");
            }
            catch { }
        }
    }
}
