/*
 * CheckBox that only switches its default style lookup to its own type, so a theme can draw it as
 * a switch.
 */
using System.Windows;
using System.Windows.Controls;

namespace Voco.Shared.UIComponent
{
    public class VToggleSwitch : CheckBox
    {
        static VToggleSwitch()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VToggleSwitch), new FrameworkPropertyMetadata(typeof(VToggleSwitch)));
        }
    }
}
