/*
 * Holds one shared Newtonsoft.Json settings object, left at its defaults.
 */
using Newtonsoft.Json;

namespace SelbeVel.Util
{
	/// <summary>
	/// 页面参数转换为C#参数时使用的json设置
	/// </summary>
	public static class UiComponentJson
	{
		public static JsonSerializerSettings Settings { get; } = new JsonSerializerSettings();
	}
}
