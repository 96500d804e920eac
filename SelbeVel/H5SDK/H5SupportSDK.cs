/*
 * Dispatches calls from page script to handler objects by method name and returns results through
 * the script callback. call wraps the callback in an H5SdkApi, and InvokeApi picks the first
 * listed object with a matching method, deserializes the JSON text into that method's optional
 * second parameter and invokes it. Replies pass through OnExecuteFinish, OnExecuteError or
 * OnExecuteCanceled, which build an InvokeResponse with status "ok", "fail" or "cancel" and hand
 * it to CallFunction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using SelbeVel.H5SDK.Responses;
using SelbeVel.JS;
using EvneVik.WebView.Js;

namespace SelbeVel.H5SDK
{
    public class H5SupportSDK : JavascriptObject
    {
        /// <summary>
        /// Searched front to back: InsertApiObject puts an object ahead of all others and
        /// AppendApiObject behind them, so the most recently inserted object wins a shared method
        /// name.
        /// </summary>
        private readonly IList<object> _h5SdkApiObject = new List<object>();

        public void InsertApiObject(object h5SdkApiObject)
        {
            _h5SdkApiObject.Insert(0, h5SdkApiObject);
        }

        public void AppendApiObject(object h5SdkApiObject)
        {
            _h5SdkApiObject.Add(h5SdkApiObject);
        }

        public void RemoveApiObject(object h5SdkApiObject)
        {
            _h5SdkApiObject.Remove(h5SdkApiObject);
        }

        public void call(string functionName, string parameters, JsFunction jsFunctionCallback)
        {
            // 没有可用的SDK实例，直接返回错误信息
            if (_h5SdkApiObject.Count == 0)
            {
                OnExecuteError(jsFunctionCallback, (int) H5SdkException.ErrorCode.InvalidObject, "Invalid Sdk Object!", functionName);
                return;
            }

            // 生成新的API调用实例
            var newApiInvoke = H5SdkApi.MakeH5SdkApi(this, jsFunctionCallback);
            // 调用Api
            InvokeApi(functionName, parameters, newApiInvoke);
        }

        private void InvokeApi(string functionName, string functionParams, H5SdkApi newApiInvoke)
        {
            var foundApi = false;
            // Only the first object with a matching method runs; every path below ends in break,
            // so later objects are not tried even when that one fails.
            foreach (var sdk in _h5SdkApiObject)
            {
                var method = FindApiMethod(sdk, functionName);
                if (method == null)
                    continue;
                foundApi = true;

                var p = new ArrayList { newApiInvoke };

                var methodParameters = method.GetParameters();
                try
                {
                    // For a two-parameter handler the JSON is parsed into the second parameter's
                    // type, e.g. log with {"msg":"hi"} receives a LogParameters; one-parameter
                    // handlers ignore the text.
                    if (methodParameters.Length > 1)
                    {
                        var deserialize = JsonSerializer.Deserialize(functionParams, methodParameters[1].ParameterType);
                        p.Add(deserialize);
                    }

                    // Exceptions from deserializing or from the handler are answered with an error
                    // reply to the page.
                    method.Invoke(sdk, p.ToArray());
                }
                catch (Exception e)
                {
                    // Reflection wraps handler exceptions in TargetInvocationException, so the
                    // inner one is reported; deserialization errors arrive unwrapped and are
                    // reported as they are.
                    var cause = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                    Logging.Error("Invoke Api failed! api=>" + functionName + " error=>" + cause.Message);
                    // A handler that replied before throwing gets no second reply.
                    if (!newApiInvoke.Handled)
                        newApiInvoke.Error((int) H5SdkException.ErrorCode.InvalidMethod, cause.Message, functionName);
                    break;
                }

                // 如果API实例没有继续中转处理，则直接结束回调，否则继续等待API实例完成调用
                if (newApiInvoke.Handled)
                {
                    break;
                }

                // The handler returned without replying or setting Handled, so a default "ok"
                // reply is sent for it.
                newApiInvoke.Finish();
                break;
            }

            if (foundApi)
                return;

            // Also reached for a null or empty name, since FindApiMethod returns null for those.
            Logging.Error("Invoke Unknown Api! api=>" + functionName);
            newApiInvoke.Error((int) H5SdkException.ErrorCode.InvalidMethod, "Invalid Api Method!", functionName);
        }

        // 只有以H5SdkApi为第一个参数的公开方法才作为Api对外提供
        private static MethodInfo FindApiMethod(object sdk, string functionName)
        {
            if (string.IsNullOrEmpty(functionName))
                return null;

            var method = sdk.GetType().GetMethod(functionName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
            // This rejects property accessors and other special-name methods, open generic methods
            // and methods declared on object, so names like ToString or get_X never match.
            if (method == null || method.IsSpecialName || method.ContainsGenericParameters || method.DeclaringType == typeof(object))
                return null;

            var parameters = method.GetParameters();
            if (parameters.Length == 0 || parameters.Length > 2 || parameters[0].ParameterType != typeof(H5SdkApi))
                return null;

            return method;
        }

        public void OnExecuteFinish(JsFunction jsFunctionCallback, Responses.InvokeResponse response)
        {
            if (response == null)
                response = new Responses.InvokeResponse();

            // Written onto the handler's own object, overwriting any status or code it set; a
            // stored object such as H5CommonSdk's AppInfo keeps these values afterwards.
            response.status = "ok";
            response.err_code = (int)H5SdkException.ErrorCode.Success;

            CallFunction(jsFunctionCallback, new object[] { response });
        }

        public void OnExecuteError(JsFunction jsFunctionCallback, int errorCode, string errorMessage = "", string errorDetail = "")
        {
            CallFunction(jsFunctionCallback, new object[]
            {
                new InvokeResponse { status = "fail", err_code = errorCode, err_msg = errorMessage, err_detail = errorDetail }
            });
        }

        public void OnExecuteCanceled(JsFunction jsFunctionCallback, int errorCode = 0, string errorMessage = "", string errorDetail = "")
        {
            CallFunction(jsFunctionCallback, new object[]
            {
                new InvokeResponse { status = "cancel", err_code = errorCode, err_msg = errorMessage, err_detail = errorDetail }
            });
        }
    }
}
