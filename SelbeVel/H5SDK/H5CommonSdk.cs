/*
 * Built-in handlers for the script bridge. Each takes the per-call H5SdkApi first and replies
 * through it, and getAppInfo and getScreenSize return the objects the host stored in AppInfo and
 * ScreenSize.
 */
using System;
using SelbeVel.H5SDK.Parameters;
using SelbeVel.H5SDK.Responses;
using System.Diagnostics;

namespace SelbeVel.H5SDK
{
    class H5CommonSdk
    {
        public GetAppInfoResponse AppInfo { get; set; }
        public ScreenSizeResponse ScreenSize { get; set; }
        public void ready(H5SdkApi api)
        {
            api.Finish();
        }

        public void getAppInfo(H5SdkApi api)
        {
            // If AppInfo was never set, Finish gets null and the page still receives a bare "ok"
            // reply.
            api.Finish(AppInfo);
        }

        public void getScreenSize(H5SdkApi api)
        {
            api.Finish(ScreenSize);
        }

        public void openUrl(H5SdkApi api, OpenUrlParams openUrlParams)
        {
            // Only absolute http or https URLs are opened through the shell; any other value is
            // skipped, yet the call still replies "ok".
            if (Uri.TryCreate(openUrlParams.url, UriKind.Absolute, out var uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                Process.Start(new ProcessStartInfo
                {
                    FileName = openUrlParams.url,
                    UseShellExecute = true,
                });
            }
            api.Finish();
        }

        public void showLogin(H5SdkApi api)
        {
            api.Finish();
        }

        public void log(H5SdkApi api, LogParameters log)
        {
            api.Finish();
            Logging.Info($"H5SDK Log Info. msg=>{log.msg}");
        }
    }
}
