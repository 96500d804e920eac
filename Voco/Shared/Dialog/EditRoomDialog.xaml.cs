/*
 * Edits a room's name, description and avatar image. SetRoomInfo stores the original values and
 * fills the controls from them. Text edits and picking a new image rerun IsConfigEnable, which
 * enables the confirm button only while the name is non-empty and some field differs from the
 * originals. Confirming copies the text boxes into sNewName and sNewDesc and sets bEdited, which
 * the caller reads after the window closes. A blank name instead shows a message and keeps the
 * dialog open.
 */
using System;
using System.Windows;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Controls;
using System.Windows.Input;
using Voco.ViewModel;
using System.Windows.Media.Imaging;
using UICore;

namespace Voco.Shared.Dialog
{
    public partial class EditRoomDialog : SWWindow
    {
        private MainVM mainVm;
        /// <summary>
        /// Set to true only by Confirm_Clicked with a non-blank name; Escape closes without
        /// changing it.
        /// </summary>
        public bool bEdited { get; set; }
        private string _sRoomName = "";
        private string _sRoomImage = "";
        private string _sRoomDesc = "";
        private string _sBackImage = "";
        /// <summary>
        /// Starts equal to the original image, so an untouched image compares as unchanged. It is
        /// replaced by a local file path when the user picks a new image.
        /// </summary>
        public string sNewImage { get; set; } = "";
        public string sNewBackImage { get; set; } = "";
        public string sNewName { get; set; } = "";
        public string sNewDesc { get; set; } = "";

        public EditRoomDialog(MainVM mainvm)
        {
            InitializeComponent();
            mainVm = mainvm;
            this.Loaded += (s, e) =>
            {
                try
                {
                    MinimizeButton.Visibility = Visibility.Collapsed;
                    MaximizeButton.Visibility = Visibility.Collapsed;
                    IsConfigEnable();
                    // 因为初始化时，Height是整数
                    // 然后InitContentView方法中最后一步才是将Height设置为浮点数，因此主动改变Height以触发尺寸刷新，触发布局刷新
                    // height 为default 会导致4k下奇怪的问题，这里先取当前height
                    // https://learn.microsoft.com/en-us/dotnet/desktop/wpf/graphics-multimedia/wpf-graphics-rendering-optimization?view=netframeworkdesktop-4.8#output-depends-on-the-dpi-settings-of-the-system
                    Height = Height - 1;
                }
                catch 
                {
                }
            };
        }

        private void SWWindow_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if(e.Key == Key.Escape)
                {
                    Close();
                }
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Because this is async void, callers cannot await it, and the image may appear after the
        /// text. The originals are stored before the text boxes are filled, so any IsConfigEnable
        /// run compares the new text against matching originals. The try also catches failures from
        /// the awaited image request.
        /// </summary>
        public async void SetRoomInfo(string sName, string sImage, string sBackImage, string sDesc)
        {
            try
            {
                _sRoomName = sName;
                _sRoomDesc = sDesc;
                sNewImage = _sRoomImage = sImage;
                sNewBackImage = _sBackImage = sBackImage;
                roomName.Text = sName;
                roomDesc.Text = sDesc;
                roomImage.Source = await ImageHelper.Instance.ReqFileImageAsync(_sRoomImage, 200);
            }
            catch 
            {
            }
        }

        private void Confirm_Clicked(object sender, RoutedEventArgs e)
        {
            try
            {
                bEdited = true;
                sNewName = roomName.Text;
                sNewDesc = roomDesc.Text;
                // Rejects empty and whitespace-only names; for example, "   " trims to "". bEdited
                // is reset so a later close does not read as an edit.
                if (string.IsNullOrEmpty(sNewName) || sNewName.Trim() == "")
                {
                    mainVm.MessageBox("房间名不能为空", "提示");
                    bEdited = false;
                    return;
                }
                Close();
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Returns the chosen path, or "" when the picker is cancelled or the file is larger than 5
        /// * 1024 * 1024 = 5,242,880 bytes. The size check runs only when File.Exists confirms the
        /// path.
        /// </summary>
        private string selectImageFile()
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = "Image files (*.jpg, *.jpeg, *.jpe, *.jfif, *.png) | *.jpg; *.jpeg; *.jpe; *.jfif; *.png";
            var ret = openFileDialog.ShowDialog();
            string selectdFile = "";
            // Both OK and Yes count as a selection.
            if (ret == System.Windows.Forms.DialogResult.OK || ret == System.Windows.Forms.DialogResult.Yes)
                selectdFile = openFileDialog.FileName;

            if (string.IsNullOrEmpty(selectdFile))
                return "";
            if(File.Exists(selectdFile) && new FileInfo(selectdFile).Length > 5 * 1024 * 1024)
            {
                mainVm.MessageBox("图片过大无法设置(最大为5M)", "提示");
                return "";
            }
            return selectdFile;
        }

        private void OnEditImageClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var selectedImage = selectImageFile();
                if (string.IsNullOrEmpty(selectedImage))
                    return;
                sNewImage = selectedImage;
                // The preview is loaded straight from the local path instead of through
                // ImageHelper.
                roomImage.Source = new BitmapImage(new Uri(sNewImage));
                IsConfigEnable();
            }
            catch 
            {
            }
        }

        private void RoomDesc_TextChanged(object sender, TextChangedEventArgs e)
        {
            IsConfigEnable();
        }

        private void RoomName_TextChanged(object sender, TextChangedEventArgs e)
        {
            IsConfigEnable();
        }

        private void IsConfigEnable()
        {
            try
            {
                // An empty name disables the button regardless of other edits. Otherwise the
                // button is enabled when the name, description or image differs from the
                // originals. For example, editing only the description enables it, and typing the
                // original description back disables it again.
                if (string.IsNullOrEmpty(roomName.Text))
                {
                    configButton.IsEnabled = false;
                    return;
                }
                if (roomName.Text != _sRoomName ||
                    roomDesc.Text != _sRoomDesc ||
                    _sRoomImage != sNewImage)
                {
                    configButton.IsEnabled = true;
                }
                else
                    configButton.IsEnabled = false;
            }
            catch
            {
            }
        }
    }
}
