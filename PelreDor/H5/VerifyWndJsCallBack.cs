/*
 * Receives calls from the verification page's script and raises them as .NET events for a host
 * window. Login data, close and size notifications pass straight through. The verification
 * callback's JSON is deserialized into the nested VerifyResponse classes. It raises the next-step
 * event only when it has a page type and a non-empty auth id. Each entry point swallows
 * exceptions, so bad JSON or a throwing handler does not reach the page's script.
 */
using System;
using System.Runtime.InteropServices;
using System.Text.Json;

namespace PelreDor.H5
{
    /// <summary>
    /// COM visibility lets WebBrowser.ObjectForScripting expose these methods to page script.
    /// </summary>
    [ComVisible(true)]
    public class VerifyWndJsCallBack
    {
        public Action EventPageClose;
        public Action<int, int> EventPageSizeChange;
        public Action<string, string> EventNextAction;
        public Action<string> EventH5Login;

        /* 滑块验证  */
        public void HYUDBMSDKCallback(string data)
        {
            try
            {
                EventH5Login?.Invoke(data);
            }
            catch { }
        }

        public void HYUDBVerifySDKCallback(string response)
        {
            try
            {
                // Default System.Text.Json options match names case-sensitively, so the JSON keys
                // must be spelled exactly like the lowercase properties, such as "pageType",
                // "param" and "authId". A JSON "null" gives a null resDto, and the next line then
                // throws into the catch.
                var resDto = JsonSerializer.Deserialize<VerifyResponse>(response);
                // Validity walks the chain: pageType must be non-empty, then param, then data,
                // then a non-empty authId. For example,
                // {"pageType":"sendCode","param":{"data":{"authId":"x"}}} passes.
                if (!resDto.IsValid())
                {
                    return;
                }

                EventNextAction?.Invoke(resDto.param.data.authId, resDto.pageType);
            }
            catch { }
        }

        public void HYUDBUpgradeClose()
        {
            try
            {
                EventPageClose?.Invoke();
            }
            catch { }
        }

        /// <summary>
        /// Values are forwarded as received; filtering non-positive sizes is left to the
        /// subscriber.
        /// </summary>
        public void HYUDBPageSizeChange(int width, int heigt)
        {
            try
            {
                EventPageSizeChange?.Invoke(width, heigt);
            }
            catch { }
        }
        /*
         * 有盾二次验证瑞格订单参数
         */
        internal class VerifyData
        {
            /* 后续操作    -2:	表示isStandAlone为null或者1时，需要跳转本站完成后续操作     0:	client模式登录流，客服端直接通过对authId有效性的验证
			 * -1:	二次模式登录流，默认客户端跳转nextAuthUrl完成后续操作     5:	二次模式登录post流，可直接跳转nextAuthUrl完成后续操作
			 */
            public int nextAction { get; set; }

            public string nextAuthUrl { get; set; }// 二次登录验证，跳转url

            public string sceneName { get; set; }//场景值名称
            public string authId { get; set; }  // 二次登录验证sdk授权码

            public bool verifySuccess { get; set; }// 二次验证是否成功
            public bool IsValid()
            {
                // Only authId decides validity; verifySuccess and nextAction are not consulted
                // here.
                return !string.IsNullOrEmpty(authId);
            }
        };
        /**
         * 回调参数
         */
        internal class VerifyResponseParam
        {
            public string version { get; set; }
            public string context { get; set; }
            /// <summary>
            /// Typed as int, so the JSON must carry a number here; under default options a quoted
            /// value fails the whole deserialization.
            /// </summary>
            public int requestId { get; set; }
            /* 0: 成功 */
            public int returnCode { get; set; }
            public string message { get; set; }
            public string description { get; set; }
            public VerifyData data { get; set; }
            public bool IsValid()
            {
                // A missing data object counts as invalid rather than throwing.
                return data?.IsValid() ?? false;
            }
        }

        /*
         * H5验证回调参数
         */
        internal class VerifyResponse
        {
            public string eventType { get; set; }
            /// <summary>
            /// Typed as string, so a bare JSON number here makes deserialization throw under
            /// default options.
            /// </summary>
            public string code { get; set; } //成功返回0
            public string pageType { get; set; } //页面类型，sendCode:发送验证码后跳转页面;submitAccount:输入账号并点击下一步后跳转页面 
            public VerifyResponseParam param { get; set; }

            public bool IsValid()
            {
                if (string.IsNullOrEmpty(pageType))
                {
                    return false;
                }

                return param?.IsValid() ?? false;
            }
        };
    };

   
}
