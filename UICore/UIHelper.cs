using System;
using System.Windows;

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
    }
}
