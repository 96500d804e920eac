using System.Windows.Controls;

namespace Voco.Shared.UIComponent
{
    /// <summary>
    /// The client's check box (setting popup, create-room dialog); drawn as a plain CheckBox.
    /// </summary>
    public class VCheckBox : CheckBox
    {
    }
}
