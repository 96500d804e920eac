/*
 * Shows a message box for the views; with an owner window it is attached to that window, without
 * one it stands alone.
 */
using System.Windows;

namespace Voco.ViewModel
{
    /// <summary>
    /// Dialogs shared by the views.
    /// </summary>
    public partial class SharedServer
    {
        public void MessageBox(string sText, string sCaption, Window owner = null)
        {
            if (owner == null)
                System.Windows.MessageBox.Show(sText, sCaption);
            else
                System.Windows.MessageBox.Show(owner, sText, sCaption);
        }
    }
}
