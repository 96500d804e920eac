using System;
using System.Linq;
using DalnoVio.Core;

namespace DalnoVio.Js
{
    /// <summary>
    /// A script value of the engine (its jsValue handle).
    /// </summary>
    public class JsValue
    {
        public JsValue(long value)
        {
            Value = value;
        }

        public long Value { get; }

        public static explicit operator JsValue(long value)
        {
            return new JsValue(value);
        }

        /// <summary>
        /// Calls this value as a function.
        /// </summary>
        public JsValue Call(IntPtr execState, JsValue thisObject, JsValue[] args)
        {
            long[] values = (args ?? new JsValue[] { }).Select(arg => arg.Value).ToArray();
            return new JsValue(MBApi.jsCall(execState, Value, thisObject.Value, values, values.Length));
        }

        /// <summary>
        /// Throws the message in the script; the result is what a host function returns to do so.
        /// </summary>
        public static JsValue ThrowException(IntPtr execState, string message)
        {
            return new JsValue(MBApi.jsThrowException(execState, message));
        }
    }
}
