/*
 * Base for objects exposed to page script, forwarding script calls to the host given to
 * SetScriptHost; until a host is set, both calls do nothing and return null.
 */
using EvneVik.WebView.Js;

namespace SelbeVel.JS
{
	public class JavascriptObject
	{
		private IJavascriptObjectHost _javascriptObjectHost;

		public object InvokeScript(string functionName, object[] parameters)
		{
			return _javascriptObjectHost?.InvokeScript(functionName, parameters);
		}

		public object CallFunction(JsFunction jsFunction, object[] parameters)
		{
			return _javascriptObjectHost?.CallFunction(jsFunction, parameters);
		}

		public void SetScriptHost(IJavascriptObjectHost javascriptObjectHost)
		{
			_javascriptObjectHost = javascriptObjectHost;
		}
	}
}
