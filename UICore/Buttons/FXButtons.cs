using System.Windows.Controls;

namespace UICore.Buttons
{
    // Plain buttons; each looks and behaves as the WPF control it derives from.
    public class FXTextButtonBase : Button { }
    public class FXTextButton : Button { }
    public class FXIconButton : Button { }
    public class FXLIconButton : Button { }
    public class FXRIconButton : Button { }
    public class FXIconBTextButton : Button { }
    public class FXCheckBase : CheckBox { }
    public class FXCheckBox : CheckBox { }
    public class FXImageRadio : RadioButton { }
}
