using System.Collections.ObjectModel;
using System.Windows;
using Voco.Models;
using Voco.Shared.Dialog;

namespace Voco.ViewModel
{
    public partial class SharedServer
    {
        /// <summary>
        /// Shows the create-room dialog; null when the user cancels.
        /// </summary>
        public RoomInfo CreateRoom(Window owner, ObservableCollection<RoomLabelInfo> labels, MainVM vm)
        {
            CreateRoomDiaglog dialog = new CreateRoomDiaglog(labels, vm);
            dialog.Owner = owner;
            dialog.ShowDialog();
            return dialog.RoomInfo;
        }
    }
}
