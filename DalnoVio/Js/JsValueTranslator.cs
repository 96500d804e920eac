/*
 * Converts between engine value handles and .NET objects in both directions of a script call.
 * ToObject branches on jsTypeOf and recurses through arrays, while plain objects go through the
 * page's JSON.stringify and then Newtonsoft. ToValue matches the runtime type case by case, first
 * match winning, and hands anything it cannot build directly to the page's JSON.parse. Every call
 * needs the execution state the values belong to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using EvneVik.WebView.Js;
using EvneVik.WebView.Util;
using DalnoVio.Core;

namespace DalnoVio.Js
{
    /// <summary>
    /// Script values to .NET objects and back, in the forms JceTypedWriter sends: int, string, bool,
    /// null, arrays (object[]), a page function as a JsFunction (its id is the function's value),
    /// and anything else as JSON (JToken after the typed reader).
    /// </summary>
    public static class JsValueTranslator
    {
        public static object ToObject(IntPtr execState, JsValue value)
        {
            switch (MBApi.jsTypeOf(value.Value))
            {
                case jsType.JSTYPE_NUMBER:
                    // Whole numbers go as int (the typed writer's Number); others as double (sent as JSON)
                    double number = MBApi.jsToDouble(execState, value.Value);
                    // 3.0 becomes int 3; 2.5 stays double, as does 3e10, which exceeds
                    // int.MaxValue; NaN fails the Floor test and infinity fails the range test, so
                    // both stay double.
                    if (Math.Floor(number) == number && number >= int.MinValue && number <= int.MaxValue)
                    {
                        return (int)number;
                    }
                    return number;
                case jsType.JSTYPE_STRING:
                    // Copied to a .NET string at once, before another engine call can reuse the
                    // temporary buffer.
                    return Marshal.PtrToStringUni(MBApi.jsToTempStringW(execState, value.Value));
                case jsType.JSTYPE_BOOLEAN:
                    return MBApi.jsToBoolean(execState, value.Value);
                case jsType.JSTYPE_ARRAY:
                    // Each element recurses through ToObject, so nested arrays become nested
                    // object[] and objects inside them become JSON tokens.
                    int length = MBApi.jsGetLength(execState, value.Value);
                    object[] items = new object[length];
                    for (int i = 0; i < length; i++)
                    {
                        items[i] = ToObject(execState, new JsValue(MBApi.jsGetAt(execState, value.Value, i)));
                    }
                    return items;
                case jsType.JSTYPE_FUNCTION:
                    // The handle is narrowed to int as the function's id; ToValue widens it back
                    // into a handle.
                    return new JsFunction { InternalFunctionId = (int)value.Value };
                case jsType.JSTYPE_OBJECT:
                    string json = Stringify(execState, value.Value);
                    // Parsing without a target type yields Newtonsoft tokens such as JObject; when
                    // stringify gives no string, the result is null.
                    return string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject(json);
                default:
                    // UNDEFINED, NULL and any unlisted type all map to null.
                    return null;
            }
        }

        public static JsValue[] ToValues(IntPtr execState, IList<object> objects)
        {
            // A null list gives an empty array.
            return (objects ?? new object[] { }).Select(obj => ToValue(execState, obj)).ToArray();
        }

        public static JsValue ToValue(IntPtr execState, object obj)
        {
            switch (obj)
            {
                case null:
                    return new JsValue(MBApi.jsNull());
                case JsValue jsValue:
                    // A value handle already passes through unchanged.
                    return jsValue;
                case int intValue:
                    return new JsValue(MBApi.jsInt(intValue));
                case bool boolValue:
                    return new JsValue(MBApi.jsBoolean(boolValue));
                case string stringValue:
                    return new JsValue(MBApi.jsStringW(execState, stringValue));
                case JsFunction function:
                    return new JsValue(function.InternalFunctionId);
                case JValue jValue:
                    // Unwraps the token to its raw value: an integer token holds a long, so 5
                    // falls to the default case, serializes as "5" and parses back as the number
                    // 5.
                    return ToValue(execState, jValue.Value);
                case JToken token:
                    // Objects and arrays as tokens go to the page as compact JSON and come back
                    // from JSON.parse.
                    return ParseJson(execState, token.ToString(Formatting.None));
                case IList list:
                    // Lists and object arrays are rebuilt element by element, each element through
                    // ToValue.
                    long array = MBApi.jsEmptyArray(execState);
                    for (int i = 0; i < list.Count; i++)
                    {
                        MBApi.jsSetAt(execState, array, i, ToValue(execState, list[i]).Value);
                    }
                    return new JsValue(array);
                // For example a double 2.5 serializes as "2.5" and JSON.parse returns the script
                // number.
                default:
                    // Other numbers, maps and objects
                    return ParseJson(execState, JsonConvert.SerializeObject(obj, Formatting.None, WebViewJson.Settings));
            }
        }

        private static JsValue ParseJson(IntPtr execState, string json)
        {
            // Looks up the page's global JSON.parse on each call and calls it with JSON as this
            // and the text as the single argument.
            long jsonObject = MBApi.jsGetGlobal(execState, "JSON");
            long parse = MBApi.jsGet(execState, jsonObject, "parse");
            return new JsValue(MBApi.jsCall(execState, parse, jsonObject, new[] { MBApi.jsStringW(execState, json) }, 1));
        }

        private static string Stringify(IntPtr execState, long value)
        {
            long jsonObject = MBApi.jsGetGlobal(execState, "JSON");
            long stringify = MBApi.jsGet(execState, jsonObject, "stringify");
            long result = MBApi.jsCall(execState, stringify, jsonObject, new[] { value }, 1);
            // JSON.stringify gives undefined for values such as a bare function, so a non-string
            // result becomes null.
            return MBApi.jsTypeOf(result) == jsType.JSTYPE_STRING ? Marshal.PtrToStringUni(MBApi.jsToTempStringW(execState, result)) : null;
        }
    }
}
