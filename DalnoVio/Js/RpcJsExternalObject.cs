/*
 * Serves a script object whose properties the main process decides. Each property read asks the
 * host through OnScriptGetProperty; a function property becomes a script function whose calls are
 * converted by JsValueTranslator and passed to OnFunctionCallEvent as a JavascriptRpcCall, whose
 * return value goes back to the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using EvneVik.WebView.Args;
using EvneVik.WebView.Js;
using DalnoVio.Core;
using DalnoVio.UI;

namespace DalnoVio.Js
{
    /// <summary>
    /// A script object of the main process: its properties are asked of the main process, and a
    /// call of one of its functions goes there as an RpcCall whose reply is the call's result.
    /// </summary>
    public class RpcJsExternalObject : JsExternalObject
    {
        /// <summary>
        /// The host asked for every property the page reads.
        /// </summary>
        private readonly WebViewBaseHost _browserHost;

        /// <summary>
        /// One delegate per function name, reused on every read of that name; holding them here
        /// keeps their native pointers valid for the object's lifetime.
        /// </summary>
        private readonly IDictionary<string, jsCallAsFunctionCallback> _functions =
            new Dictionary<string, jsCallAsFunctionCallback>();

        public RpcJsExternalObject(WebViewBaseHost browserHost)
        {
            _browserHost = browserHost;
        }

        public Func<JavascriptRpcCall, bool> OnFunctionCallEvent { get; set; }

        protected override JsValue GetProperty(IntPtr execState, string propertyName)
        {
            JsObjectPropertyInfo propertyInfo = _browserHost.OnScriptGetProperty(new GetJsObjectPropertyArgs
            {
                ObjectName = ObjectName,
                PropertyName = propertyName
            });
            // Field and Property values are converted directly; any other kind reads as undefined.
            switch (propertyInfo.PropertyType)
            {
                case JsObjectPropertyType.Function:
                    // For a function, the property value is its name, which later names the
                    // RpcCall.
                    string functionName = (string)propertyInfo.PropertyValue;
                    return NewFunction(execState, functionName, GetFunction(functionName));
                case JsObjectPropertyType.Field:
                case JsObjectPropertyType.Property:
                    return JsValueTranslator.ToValue(execState, propertyInfo.PropertyValue);
                default:
                    return new JsValue(MBApi.jsUndefined());
            }
        }

        private jsCallAsFunctionCallback GetFunction(string functionName)
        {
            if (!_functions.TryGetValue(functionName, out jsCallAsFunctionCallback callback))
            {
                // The lambda captures functionName, so each callback reports which function the
                // page called.
                callback = (execState, obj, args, argCount) => CallFunction(execState, functionName, args, argCount);
                _functions.Add(functionName, callback);
            }
            return callback;
        }

        private long CallFunction(IntPtr execState, string functionName, IntPtr args, int argCount)
        {
            try
            {
                // With zero arguments the array stays empty and the copy is skipped, so args is
                // not read.
                long[] values = new long[argCount];
                if (argCount > 0)
                {
                    Marshal.Copy(args, values, 0, argCount);
                }
                JavascriptRpcCall javascriptRpcCall = new JavascriptRpcCall
                {
                    Type = RpcCall.CallType.ByName,
                    Caller = ObjectName,
                    Name = functionName,
                    Args = values.Select(value => JsValueTranslator.ToObject(execState, new JsValue(value))).ToList(),
                    JsExecState = execState
                };
                OnFunctionCallEvent?.Invoke(javascriptRpcCall);
                // The reply's value handle becomes the script call's result.
                return javascriptRpcCall.GetReturnValue().Value;
            }
            catch (Exception e)
            {
                // No exception may pass back into the engine: the page gets it thrown instead
                Logging.Exception($"Call Function Failed! function=>{ObjectName}.{functionName}, exception=>{e}", TraceMark.GaldalioWeb);
                // The page sees the exception's message thrown at the call site.
                return JsValue.ThrowException(execState, e.Message).Value;
            }
        }
    }
}
