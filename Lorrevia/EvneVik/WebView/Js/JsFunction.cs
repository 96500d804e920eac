namespace EvneVik.WebView.Js
{
	/// <summary>
	/// 页面传来的js函数, known to the host by its id
	/// </summary>
	public class JsFunction
	{
		public int InternalFunctionId { get; set; }
	}
}
