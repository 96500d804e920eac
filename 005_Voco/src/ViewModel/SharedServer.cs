using System.Collections.ObjectModel;
using System.Windows;
using Voco.Models;
using Voco.Shared.Dialog;

namespace Voco.ViewModel
{
    /// <summary>
    /// Dialogs shared by the views.
    /// </summary>
    public class SharedServer
    {
        public void MessageBox(string sText, string sCaption, Window owner = null)
        {
            if (owner == null)
                System.Windows.MessageBox.Show(sText, sCaption);
            else
                System.Windows.MessageBox.Show(owner, sText, sCaption);
        }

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
