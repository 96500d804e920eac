/*
 * Init asks the server for the room labels and copies each one into a new RoomLabelInfo, replacing
 * what the list held.
 */
using System.Collections.ObjectModel;
using UICore;
using Voco.Models;

namespace Voco.ViewModel
{
    /// <summary>
    /// The room categories (labels) from the server; CreateRoomDiaglog offers them.
    /// </summary>
    public class SquareVM : ViewModelBase
    {
        public ObservableCollection<RoomLabelInfo> vRoomLabelList { get; } = new ObservableCollection<RoomLabelInfo>();

        public void Init(MainVM vm)
        {
            vm.NetworkServer.GetRoomLabelList((rsp) =>
            {
                // A missing reply or label list leaves the previous labels in place.
                if (rsp?.vLabel == null)
                {
                    return;
                }
                // The reply arrives in a network callback, so the bound collection is changed
                // through the UI dispatcher.
                UIHelper.InvokeOnUIAsync(() =>
                {
                    vRoomLabelList.Clear();
                    foreach (var label in rsp.vLabel)
                    {
                        vRoomLabelList.Add(new RoomLabelInfo() { iType = label.iType, sDesc = label.sDesc, iCreateType = label.iCreateType });
                    }
                });
            });
        }
    }
}
