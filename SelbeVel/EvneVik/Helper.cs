/*
 * Gives the DPI scale of the screen a visual is on, and queues an action on the UI thread.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace EvneVik
{
	public static class Helper
	{
		/// <summary>
		/// 获取控件所在屏幕的dpi缩放比, 1 at 96 dpi
		/// </summary>
		public static double GetDpiFromVisual(Visual visual)
		{
			return VisualTreeHelper.GetDpi(visual).DpiScaleX;
		}

		/// <summary>
		/// 异步在UI线程执行
		/// </summary>
		public static void InvokeOnUIAsync(Action action)
		{
			// Without a current Application, the action is dropped.
			Application.Current?.Dispatcher.BeginInvoke(action);
		}
	}
}
