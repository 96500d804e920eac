/*
 * Shows associated search results. Clicking one switches the main view to room view, enters the
 * room carried on the clicked element's Tag, jumps to that room's default channel and clears the
 * search box. The SearchVM is taken from DataContext on the first load and reused after that.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Voco.Pages.Title.Search.Model;
using Voco.ViewModel;
using LORREVIA;

namespace Voco.Pages.Title.Search
{
    /// <summary>
    /// AssociateSearchResult.xaml 的交互逻辑
    /// </summary>
    public partial class AssociateSearchResult : UserControl
    {
        SearchVM searchVM;

        public AssociateSearchResult()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Cached only once, so a later DataContext change does not replace it.
                if (searchVM == null)
                    searchVM = (SearchVM)DataContext;
            }
            catch { }
        }

        private void EnterRoomClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The click is ignored unless the Tag is a ColorTextModel that has room info and
                // base info.
                var colorModel = (sender as FrameworkElement)?.Tag as ColorTextModel;
                if (colorModel == null || colorModel.RoomInfo == null || colorModel.RoomInfo.tBaseInfo == null)
                    return;
                var roomInfo = colorModel.RoomInfo.tBaseInfo;
                
                searchVM.mainVM.iViewMode = (int)ViewModeType.RoomView;
                searchVM.mainVM.DataVM.EnterRoom(roomInfo.lRoomId, roomInfo.sRoomName, roomInfo.sRoomImage, roomInfo.sBackgroundImage
                    , roomInfo.lDefaultChannelId, roomInfo.lOwnerUid, roomInfo.tLabel.iType);
                searchVM.mainVM.DataVM.JumpRoomChannel(roomInfo.lDefaultChannelId);

                // If no clear action is set, the search box keeps its text.
                searchVM.SetSearchBoxContentAct?.Invoke("");
            }
            catch { }
        }
    }
}
