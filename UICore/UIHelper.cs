using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace UICore
{
    public static class UIHelper
    {
        /// <summary>
        /// Queues the action on the application's UI dispatcher and returns at once. Once the
        /// application is gone the action is dropped.
        /// </summary>
        public static void InvokeOnUIAsync(Action action)
        {
            Application.Current?.Dispatcher.BeginInvoke(action);
        }

        /// <summary>
        /// The list's ScrollViewer (its template's Border holds it); null while the list has no template
        /// yet, as in a host that is still collapsed, so callers look it up when they first use it.
        /// </summary>
        public static ScrollViewer GetScrollViewer(ListBox list)
        {
            return VisualTreeHelper.GetChildrenCount(list) > 0 ? (VisualTreeHelper.GetChild(list, 0) as Border)?.Child as ScrollViewer : null;
        }
    }
}
