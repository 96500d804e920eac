using System.Windows;
using System.Windows.Controls;
using Voco.Pages.Favourite;
using Voco.ViewModel;

namespace Voco.Pages.Title
{
    /// <summary>
    /// The title bar search box with its suggestion popup (AssociateSearchResult), and the
    /// favourites button.
    /// </summary>
    public partial class TitleView
    {
        /// <summary>
        /// Made on the first keystroke, once vm is known; a chosen result clears the box through
        /// SetSearchBoxContentAct, which empties the list and closes the popup.
        /// </summary>
        private SearchVM searchVM;

        private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (this.vm == null)
                {
                    return;
                }

                if (this.searchVM == null)
                {
                    this.searchVM = new SearchVM() { mainVM = this.vm, SetSearchBoxContentAct = (sText) => this.SearchBox.Text = sText };
                    this.SearchResult.DataContext = this.searchVM;
                }

                this.searchVM.SearchRoom(this.SearchBox.Text);
                this.SearchPopup.IsOpen = this.SearchBox.Text.Trim().Length > 0;
            }
            catch { }
        }

        private void Favourite_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                new FavouriteWindow(this.vm) { Owner = this.vm.MainWnd }.Show();
            }
            catch { }
        }
    }
}
