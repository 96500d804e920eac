/*
 * Code-behind for the IM navigation column. On Loaded it takes the MainVM and registers
 * DoScrollToTop with IMVM. It then pushes filter text, selected sessions and the contacts toggle
 * into IMVM. Scrolling to the bottom asks IMVM for more sessions.
 */
using System.Windows;
using System.Windows.Controls;
using Voco.Models;
using Voco.ViewModel;

namespace Voco.Pages.IM
{
    /// <summary>
    /// NavView.xaml 的交互逻辑
    /// </summary>
    public partial class NavView : UserControl
    {
        MainVM vm;
        public NavView()
        {
            InitializeComponent();
            this.Loaded += NavView_Loaded;
        }

        private void NavView_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                vm = this.DataContext as MainVM;
                // Gives IMVM a way to scroll this list back to the top.
                vm.IMVM.UIActNavViewScrollToTop = DoScrollToTop;
            }
            catch { }
        }

        private void IMFilter_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Runs on every text change, so the filter follows each keystroke.
                vm.IMVM.sIMFilter = IMFilterName.Text;
            }
            catch { }
        }

        private void DoScrollToTop()
        {
            try
            {
                scrollViewer?.ScrollToTop();
            }
            catch { }
        }

        private void OnSessionClick(object sender, RoutedEventArgs e)
        {
            try
            {

                // The button's DataContext must be a TIMSession. Any other type makes the cast
                // throw, and the click is ignored.
                TIMSession timSession = (TIMSession)((Button)sender).DataContext;
                vm.IMVM.CurSession = timSession;
                // The session is stored as CurSession and the show mode is switched to 1 before
                // ChatToSession receives that same session.
                vm.IMVM.iShowMode = 1;
                vm.IMVM.ChatToSession(vm.IMVM.CurSession);
            }
            catch { }
        }

        private void OnContractClick(object sender, RoutedEventArgs e)
        {
            try
            {
                vm.IMVM.iShowMode = 0;
                // Switching to mode 0 also clears the target uid by setting it to 0.
                vm.IMVM.lIMToUid = 0;
            }
            catch { }
        }

        private void scrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            try
            {
                ScrollViewer sv = (sender as ScrollViewer);
                if (sv != null)
                {
                    // Uses the same bottom-reached test as the favorites list: only scrollable
                    // content that is not at offset 0 loads more sessions.
                    if (sv.VerticalOffset != 0 && sv.ScrollableHeight != 0 && sv.VerticalOffset == sv.ScrollableHeight)
                    {
                        vm.IMVM.IncreaseIMSession();
                    }
                }
            }
            catch { }
        }
    }
}
