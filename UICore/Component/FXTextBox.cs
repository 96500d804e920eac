using System.Windows.Controls;

namespace UICore.Component
{
    // A plain text box.
    public class FXTextBox : TextBox { }
}
