/*
 * Turns a finished RPC call into a JsValue for its execution state: a non-empty Exception string
 * becomes a thrown JS exception, otherwise RetValue is translated.
 */
using System;
using EvneVik.WebView.Js;

namespace DalnoVio.Js
{
    public class JavascriptRpcCall : RpcCall
    {
        public IntPtr JsExecState { get; set; }
 
        public JsValue GetReturnValue()
        {
            if (!string.IsNullOrEmpty(this.Exception))
            {
                return JsValue.ThrowException(JsExecState, this.Exception);
            }
            return JsValueTranslator.ToValue(JsExecState, this.RetValue);
        }
    }
}
