/*
 * View model for the create-room dialog: it holds the room's name, description, image path, label
 * list, selected label and a create/join mode flag, and its properties use SetProperty. A static
 * table maps the eight built-in avatar resource paths to download URLs. The dialog later uses
 * GetDefaultImage to swap a built-in path for its URL. OpenImageDialog and LabelCommand let the
 * view replace the image and the selected label.
 */
using System;
using UICore;

using System.Collections.Generic;
using Voco.Models;
using System.Collections.ObjectModel;
using System.Windows;
using System.Net.Http;
using System.Text.Json;
using System.Windows.Forms;

namespace Voco.Shared.Dialog
{
    public class CreateDialogVM : ViewModelBase
    {
        public CreateDialogVM()
        {
            // Fallback if picking a random avatar throws, so sImage always names one of the
            // built-in avatars.
            string str = "/Resources/Default/avatar1.png";
            try
            {
                // Random.Next is never negative, so the result is 1 to 8; for example, Next() = 13
                // gives 13 % 8 + 1 = 6, which is avatar6.
                int rnd = new Random().Next() % 8 + 1;
                str = string.Format("/Resources/Default/avatar{0}.png", rnd);
            }
            catch
            {

            }
            sImage = str;
        }

        /// <summary>
        /// Keys are local avatar resource paths and values are their remote URLs; it is filled once
        /// by the static constructor and shared by all instances.
        /// </summary>
        static Dictionary<string, string> mapImages { get; set; } = new Dictionary<string, string>();

        static CreateDialogVM()
        {
            try
            {
                // Builds exactly the eight keys the instance constructor can pick from, avatar1
                // through avatar8.
                for (int i = 1; i <= 8; i++)
                {
                    string key = string.Format("/Resources/Default/avatar{0}.png", i);
                    string url = string.Format("http://download.example/pc/vocopc/test_resource/Default/avatar{0}.png", i);
                    mapImages.Add(key, url);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Returns the remote URL for a built-in avatar path, or an empty string for any other
        /// value, such as a user-chosen file path.
        /// </summary>
        public static string GetDefaultImage(string sKey)
        {
            if(mapImages.ContainsKey(sKey))
            {
                return mapImages[sKey];
            }
            return "";
        }

        public string sRoomName { get; set; } = "";
        public string sRoomDesc { get; set; } = "";


        string _sImage = "/Resources/Default/avatar1.png";
        public string sImage
        {
            get => _sImage;
            set
            {
                SetProperty(ref _sImage, value);
            }
        }

        ObservableCollection<RoomLabelInfo> _vRoomLabels;
        public ObservableCollection<RoomLabelInfo> vRoomLabels
        {
            get => _vRoomLabels;
            set
            {
                SetProperty(ref _vRoomLabels, value);
            }
        }

        /// <summary>
        /// The default selection is the "all" label type; the dialog's constructor may replace it
        /// with a game label.
        /// </summary>
        RoomLabelInfo _curRoomLabelInfo = new RoomLabelInfo() { iType = (int)LORREVIA.ERoomLabelType.ROOM_LABEL_ALL, sDesc = "全部" };
        public RoomLabelInfo CurRoomLabelInfo
        {
            get => _curRoomLabelInfo;
            set
            {
                SetProperty(ref _curRoomLabelInfo, value);
            }
        }

        /// <summary>
        /// 0 shows the create-room form and 1 shows the join-by-link form; the dialog's title
        /// buttons switch between them.
        /// </summary>
        int _iMode;
        public int iMode
        {
            get
            {
                return _iMode;
            }
            set
            {
                SetProperty(ref _iMode, value);
            }
        }

        /// <summary>
        /// Returns the chosen file's full path, or an empty string when the user cancels or the
        /// dialog throws.
        /// </summary>
        public string OpenImageDialog()
        {
            try
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Filter = "Image files (*.jpg, *.jpeg, *.jpe, *.jfif, *.png) | *.jpg; *.jpeg; *.jpe; *.jfif; *.png";
               var res = ofd.ShowDialog();
                string filename = "";
                if(res == DialogResult.OK || res == DialogResult.Yes)
                {
                    filename = ofd.FileName;
                }
                return filename;
            }
            catch { }
            return "";
        }

        DelegateCommand _labelCommand;
        public DelegateCommand LabelCommand
        {
            get
            {
                // The command is created lazily on first read and then reused; a parameter that is
                // not a RoomLabelInfo is ignored.
                return _labelCommand ?? (_labelCommand = new DelegateCommand(obj =>
                {
                    try
                    {
                        var sender = obj as RoomLabelInfo;
                        if (sender != null)
                        {
                            CurRoomLabelInfo = sender;
                        }
                    }
                    catch { }
                }));
            }
        }
    }
}
