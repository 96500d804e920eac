using System.Windows.Controls;

namespace PelreDor.Shared
{
    /// <summary>
    /// 手机号输入：area code and number, used by the mobile and register pages.
    /// </summary>
    public partial class MobileControl : UserControl
    {
        public MobileControl()
        {
            InitializeComponent();
        }

        public string sMobileText
        {
            get { return txMobile.Text; }
        }

        /// <summary>
        /// The area code as shown, such as "+086".
        /// </summary>
        public string sCodeText
        {
            get { return (cbCode.SelectedItem as ComboBoxItem)?.Content as string; }
        }
    }
}
