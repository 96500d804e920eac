/*
 * Contract for calling script code, either by a function name or through a JsFunction, passing an
 * object array and getting back an object.
 */
using System;
using EvneVik.WebView.Js;

namespace SelbeVel.JS
{
    public interface IJavascriptObjectHost
    {
        Object InvokeScript(String functionName, object[] parameters);

        object CallFunction(JsFunction jsFunction, object[] parameters);
    }
}
