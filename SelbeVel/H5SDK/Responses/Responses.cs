/*
 * Reply objects handed to the page's callback: InvokeResponse holds the outcome fields every reply
 * has, and each derived type adds one call's payload beside them.
 */
namespace SelbeVel.H5SDK.Responses
{
    public class InvokeResponse
    {
        /// <summary>
        /// H5SupportSDK sets this to "ok", "fail" or "cancel". err_code is Success for "ok", and
        /// for errors raised by the dispatcher itself err_detail holds the called method name.
        /// </summary>
        public string status { get; set; }
        public string err_msg { get; set; }
        public string err_detail { get; set; }
        public int err_code { get; set; }
    }

    public class CurrentChannelResponse : InvokeResponse
    {
        public string aSid { get; set; }
        public string topSid { get; set; }
        public string subSid { get; set; }
        public long presenterId { get; set; }
        public string presenterName { get; set; }
        public string currentNickName { get; set; }
        public long currentUid { get; set; }
        public string currentLogoUrl { get; set; }
        public string presenterLogoUrl { get; set; }
        public int durationAfterJoinSuccess { get; set; }
        public string gameId { get; set; }
        public int subscribeState { get; set; }
        public int isLiving { get; set; }
    }

    public class GetAppInfoResponse : InvokeResponse
    {
        public string systemVersion { get; set; }
        public string appVersion { get; set; }
        public string appName { get; set; }
        public string zenterixUA { get; set; }
        public int privilegeUseIAP { get; set; }
    }

    public class ScreenSizeResponse:InvokeResponse
    {
        public int screenWidth { get; set; }
        public int screenHeight { get; set; }
    }
}
