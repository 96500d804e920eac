using System;
using EvneVik.WebView;

namespace EvneVik
{
	/// <summary>
	/// 离屏模式浏览器代理, whose frames are read by another party: it only tells the name of the
	/// shared memory when the browser starts (OnInitMmf) and stops (OnUninitMMF).
	/// </summary>
	public class WebViewOsrRpcProxy : WebViewOsrProxy
	{
		public event EventHandler<string> OnInitMmf;

		public event EventHandler<string> OnUninitMMF;

		private string _mmfName;

		protected override void InitOffScreenData()
		{
			_mmfName = OffScreenDataName;
			OnInitMmf?.Invoke(this, _mmfName);
		}

		protected override void UninitOffScreenData()
		{
			if (null == _mmfName) return;

			OnUninitMMF?.Invoke(this, _mmfName);
			_mmfName = null;
		}
	}
}
