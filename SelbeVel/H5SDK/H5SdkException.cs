using System;

namespace SelbeVel.H5SDK
{
    /// <summary>
    /// H5 SDK调用错误; ErrorCode gives the err_code values sent back to the page.
    /// </summary>
    public class H5SdkException : Exception
    {
        public enum ErrorCode
        {
            Success,
            InvalidObject,
            InvalidMethod,
        }
    }
}
