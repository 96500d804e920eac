/*
 * Code-behind for the account login view. It registers itself with the shared LoginVM, flips the
 * remember-password and auto-login flags and saves them through LoginSetting, and starts a login
 * when Enter is pressed. It also fills the password box from a chosen saved account, deletes saved
 * accounts, and clears the password when typed text matches no saved account. Every handler except
 * OnAccountChanged swallows all exceptions.
 */
using PelreDor;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using UICore.Buttons;
using PelreDor.ViewModel;
using PelreDor.Setting;

namespace PelreDor.Pages
{
    /// <summary>
    /// AccountView.xaml 的交互逻辑
    /// </summary>
    public partial class AccountView : UserControl
    {
        public AccountView()
        {
            InitializeComponent();
            // Registering the view on the singleton lets LoginVM reach this control once it is
            // built.
            LoginVM.Instance.AccView = this;
        }

        private void RememberBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                LoginVM.Instance.bIsRemember = !LoginVM.Instance.bIsRemember;
                // Saving right after the toggle persists the new flag value.
                LoginSetting.Instance.Save();
            }
            catch { }
        }

        private void AutoBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                LoginVM.Instance.bIsAutoLogin = !LoginVM.Instance.bIsAutoLogin;
                LoginSetting.Instance.Save();
            }
            catch { }
        }

        

        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Enter does nothing while the login button is hidden.
                if (e.Key == Key.Enter && LoginBtn.Visibility == Visibility.Visible)
                {
                    // Keyboard focus moves off the input fields before the login call runs.
                    LoginBtn.Focus();
                    LoginVM.Instance.DoLogin();
                }
            }
            catch { }
        }

        private void OnAccountChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                // Items that are not LocalLoginRecord are ignored, and the password is left
                // unchanged.
                var record = e.AddedItems[0] as LocalLoginRecord;
                if (record != null)
                {
                    this.txPassword.Password = record.Password;
                }
            }
        }

        private void OnDeleteAccount(object sender, RoutedEventArgs e)
        {
            try
            {
                var btn = sender as FXIconButton;
                if (btn != null)
                {
                   
                    // The button's Tag names the record to remove. A non-string Tag gives null,
                    // which is still passed on.
                    string tag = btn.Tag as string;
                    LoginSetting.Instance.RemoveRecord(tag);
                    LoginSetting.Instance.Save();
                    // The password box is cleared after removal so the deleted account's password
                    // is not left on screen.
                    txPassword.Password = "";
                }
            }
            catch { }
        }

        private void PART_EditableTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var textBox = sender as TextBox;
                // Changes made while the box is not focused, such as text set by code, are ignored
                // and leave the password alone.
                if (textBox == null || !textBox.IsFocused)
                {
                    return;
                }

                if (e.Changes != null && e.Changes.Count > 0)
                {
                    // An index below zero means no saved account matches, so the old password is
                    // cleared.
                    int index = LoginSetting.Instance.FindUserAccountIndex(textBox.Text);
                    if (index < 0)
                    {
                        this.txPassword.Password = "";
                    }
                }
                else
                {
                    this.txPassword.Password = "";
                }
            }
            catch { }
        }
    }
}
