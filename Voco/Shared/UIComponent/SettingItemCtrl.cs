using System.Windows.Controls;

namespace Voco.Shared.UIComponent
{
    /// <summary>
    /// One clickable line of the title bar's setting popup; drawn as a plain Button.
    /// </summary>
    public class SettingItemCtrl : Button
    {
    }
}
