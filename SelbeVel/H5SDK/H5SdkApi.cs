/*
 * Wraps one bridge call: it holds the script callback and the H5SupportSDK that made it, and
 * Finish, Error and Cancel each mark the call Handled and then forward to that object's matching
 * reply method.
 */
using SelbeVel.H5SDK.Responses;
using EvneVik.WebView.Js;

namespace SelbeVel.H5SDK
{
    public class H5SdkApi
    {
        private readonly H5SupportSDK _h5SupportSdk;
        private readonly JsFunction _jsFunctionCallback;

        /// <summary>
        /// InvokeApi checks this once the handler returns; a handler that sets it without replying
        /// suppresses the automatic "ok" reply and must reply later itself.
        /// </summary>
        public bool Handled { get; set; }

        public static H5SdkApi MakeH5SdkApi(H5SupportSDK h5SupportSdk, JsFunction jsFunction)
        {
            return new H5SdkApi(h5SupportSdk, jsFunction);
        }

        private H5SdkApi(H5SupportSDK h5SupportSdk, JsFunction jsFunctionCallback)
        {
            _h5SupportSdk = h5SupportSdk;
            _jsFunctionCallback = jsFunctionCallback;
        }
        public void Finish(InvokeResponse response = null)
        {
            Handled = true;
            // With no H5SupportSDK the reply is dropped, though Handled is still set.
            _h5SupportSdk?.OnExecuteFinish(_jsFunctionCallback, response);
        }

        public void Error(int errorCode, string errorMessage = "", string errorDetail = "")
        {
            Handled = true;
            _h5SupportSdk?.OnExecuteError(_jsFunctionCallback, errorCode, errorMessage, errorDetail);
        }

        public void Cancel(int errorCode, string errorMessage = "", string errorDetail = "")
        {
            Handled = true;
            _h5SupportSdk?.OnExecuteCanceled(_jsFunctionCallback, errorCode, errorMessage, errorDetail);
        }
    }
}
