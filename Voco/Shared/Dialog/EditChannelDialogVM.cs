/*
 * Plain holder for a channel name, empty by default, and a forbidden flag; setting either raises
 * no change notifications.
 */
using UICore;
using Voco.Models;

namespace Voco.Shared.Dialog
{
   public class EditChannelDialogVM
    {
        public string sChannelName { get; set; } = "";

        public bool bForbidden { get; set; }

        public EditChannelDialogVM()
        {

        }
    }
}
