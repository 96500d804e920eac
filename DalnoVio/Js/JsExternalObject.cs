using System;
using System.Runtime.InteropServices;
using DalnoVio.Core;

namespace DalnoVio.Js
{
    /// <summary>
    /// A host object the page sees as the global ObjectName; the engine asks it for each property
    /// the page reads.
    /// </summary>
    public abstract class JsExternalObject
    {
        // Held here so the engine's pointers to them stay valid as long as the object lives
        private readonly jsGetPropertyCallback _propertyGetCallback;
        private readonly jsSetPropertyCallback _propertySetCallback;
        private readonly jsFinalizeCallback _finalizeCallback;

        protected JsExternalObject()
        {
            _propertyGetCallback = OnPropertyGet;
            _propertySetCallback = (execState, obj, propertyName, value) => false;
            _finalizeCallback = data => Marshal.FreeHGlobal(data);
        }

        public string ObjectName { get; set; }

        public void SetGlobalObject(IntPtr webView)
        {
            IntPtr execState = MBApi.wkeGlobalExec(webView);
            MBApi.jsSetGlobal(execState, ObjectName, MBApi.jsObject(execState, NewData(ObjectName, null)));
        }

        public void UnsetGlobalObject(IntPtr webView)
        {
            IntPtr execState = MBApi.wkeGlobalExec(webView);
            MBApi.jsSetGlobal(execState, ObjectName, MBApi.jsUndefined());
        }

        protected abstract JsValue GetProperty(IntPtr execState, string propertyName);

        /// <summary>
        /// A script function that runs callAsFunction; the callback must live as long as this object.
        /// </summary>
        protected JsValue NewFunction(IntPtr execState, string functionName, jsCallAsFunctionCallback callAsFunction)
        {
            return new JsValue(MBApi.jsFunction(execState, NewData(functionName, callAsFunction)));
        }

        /// <summary>
        /// The engine keeps the block until it finalizes the script value, which frees it.
        /// </summary>
        private IntPtr NewData(string typeName, jsCallAsFunctionCallback callAsFunction)
        {
            jsData data = new jsData
            {
                typeName = typeName,
                propertyGet = callAsFunction == null ? _propertyGetCallback : null,
                propertySet = callAsFunction == null ? _propertySetCallback : null,
                finalize = _finalizeCallback,
                callAsFunction = callAsFunction
            };
            IntPtr dataPtr = Marshal.AllocHGlobal(Marshal.SizeOf<jsData>());
            Marshal.StructureToPtr(data, dataPtr, false);
            return dataPtr;
        }

        private long OnPropertyGet(IntPtr execState, long obj, IntPtr propertyName)
        {
            string name = Marshal.PtrToStringUTF8(propertyName);
            try
            {
                return GetProperty(execState, name).Value;
            }
            catch (Exception e)
            {
                // No exception may pass back into the engine
                Logging.Exception($"Get Property Failed! property=>{ObjectName}.{name}, exception=>{e}", TraceMark.GaldalioWeb);
                return MBApi.jsUndefined();
            }
        }
    }
}
