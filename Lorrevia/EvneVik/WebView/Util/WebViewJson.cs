/*
 * Holds one JSON settings object, shared by code that exchanges values with pages.
 */
using Newtonsoft.Json;

namespace EvneVik.WebView.Util
{
	/// <summary>
	/// 与页面交换数据的json设置
	/// </summary>
	public static class WebViewJson
	{
		public static JsonSerializerSettings Settings { get; } = new JsonSerializerSettings();
	}
}
