/*
 * Code-behind for the favorites list. It connects scrolling, resizing and a shared right-click
 * popup to the favorites view model reached through MainVM. On Loaded it takes the MainVM from
 * DataContext and hands DoScrollToTop to that view model as a callback. Resizing sets how many
 * items fit on screen and asks for enough items to fill it. Reaching the bottom of the scroll area
 * asks for more items. The popup's Delete and Copy buttons act on whichever FavoriteItem was
 * right-clicked last.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Voco.Models;
using Voco.ViewModel;

namespace Voco.Pages.Favourite
{
    /// <summary>
    /// FavouriteView.xaml 的交互逻辑
    /// </summary>
    public partial class FavouriteView : UserControl
    {
        /// <summary>
        /// Stays null until Loaded runs. Handlers called before then throw, and their catch blocks
        /// swallow the error.
        /// </summary>
        MainVM vm;
        public FavouriteView()
        {
            InitializeComponent();
            this.Loaded += FavView_Loaded;
            // Gives the popup an empty item to bind to until a real item is right-clicked.
            ContextPopup.DataContext = new FavoriteItem();
        }

        private void FavView_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                vm = this.DataContext as MainVM;
                // Lets the view model scroll this view back to the top without holding a reference
                // to the control.
                vm.FavoriteVM.UIActFavViewScrollToTop = DoScrollToTop;
            }
            catch { }
        }

        private void DoScrollToTop()
        {
            try
            {
                // ScrollToHome moves to the top-left corner of the content.
                scrollViewer?.ScrollToHome();

            }
            catch { }
        }


        /// <summary>
        /// 视图显示框大小发生改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                if (vm != null)
                {
                    // The height is cast to int before dividing by 112, and the +1 counts a partly
                    // visible row. For example, a height of 500 gives 500 / 112 = 4, plus 1 = 5
                    // items.
                    var itemCnt = (int)RootGrid.ActualHeight / 112 + 1;
                    vm.FavoriteVM.iOnScreenShowCount = itemCnt;
                    vm.FavoriteVM.FillUpScreenWithFavItems();
                }
            }
            catch { }
        }

        private void OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            try
            {
                ScrollViewer sv = (sender as ScrollViewer);
                if (sv != null)
                {
                    // Fires only at the very bottom of content that can actually scroll. A list
                    // that fits without scrolling, or one sitting at offset 0, never requests more
                    // items from here.
                    if (sv.VerticalOffset != 0 && sv.ScrollableHeight != 0 && sv.VerticalOffset == sv.ScrollableHeight)
                    {
                        vm.FavoriteVM.IncreaseFavorite();
                    }
                }
            }
            catch { }
        }

        private void ContentMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Closing first and reopening after the retarget makes the popup reposition onto the
            // newly clicked border.
            ContextPopup.IsOpen = false;
            Border src = (sender as Border);
            if (src != null)
            {
                if (src.DataContext is FavoriteItem)
                {

                    // The popup's buttons inherit this DataContext, which is how the delete and
                    // copy handlers find their item.
                    ContextPopup.DataContext   = src.DataContext;
                    ContextPopup.PlacementTarget = src;
                    ContextPopup.IsOpen = true;
                }
            }
        }

        // 删除一条fav
        private void OnDeleteFavoriteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ContextPopup.IsOpen)
                {
                    ContextPopup.IsOpen = false;
                }
                // A user who is not logged in gets the login window instead, and nothing is
                // deleted.
                if (!vm.bLogined)
                {
                    vm.ShowLoginWnd(null);
                    return;
                }

                Button btn = sender as Button;

                if (btn != null)
                {
                    FavoriteItem item = btn.DataContext as FavoriteItem;
                    if (item != null)
                    {
                        if (item == null)
                        {
                            return;
                        }

                        // Passes both the collection id and the item object to DelFavorite.
                        vm.FavoriteVM.DelFavorite(item.lCollectionId, item);
                    }
                }
            }
            catch { }
        }

        private void OnCopyTextClick(object sender, RoutedEventArgs e)
        {
            try
            {
                ContextPopup.IsOpen = false;

                Button btn = sender as Button;
                if (btn != null)
                {
                    FavoriteItem item = btn?.DataContext as FavoriteItem;
                    if (item != null)
                    {
                        // If sContent is null, Clipboard.SetText throws, and the catch swallows
                        // the error.
                        Clipboard.SetText(item.sContent);
                    }


                }
            }
            catch { }
        }
    }

}
