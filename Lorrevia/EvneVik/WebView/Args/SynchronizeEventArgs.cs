/*
 * A plain EventArgs with one settable ExitExecution flag.
 */
using System;

namespace EvneVik.WebView.Args
{
	/// <summary>
	/// 同步参数
	/// </summary>
	public class SynchronizeEventArgs : EventArgs
	{
		public bool ExitExecution { get; set; }
	}
}
