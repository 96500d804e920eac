/*
 * Sends telemetry events as HTTP GET query strings. Init builds the base URI and starts a
 * 20-second heartbeat timer, then sends the startup event. Each report adds the current uid, an
 * event id and the local time to that base URI. Requests are not awaited by callers and all
 * failures are dropped. Reports sent before Init start from an empty base URI.
 */
using System;
using System.Net.Http;

namespace DalraTra.Report
{ 
    public class HiiSee
    {
        private string sBaseUri = "";

        public HiiSee()
        {
        }

        System.Timers.Timer heartTimer;
        public void Init(string pro, string cha, string exter)
        {
            try
            {
                sBaseUri = $"http://log.telemetry.example/d.gif?act=/event&pro={pro}&dty=outlive&rid=ods_action_log&cha={cha}";
                // exter is appended unchanged, so any parameters it carries need their own leading
                // '&' to become separate fields.
                sBaseUri += exter;

                // The interval is 20000 ms. Elapsed fires repeatedly on a thread-pool thread, and
                // each Init call creates and starts another timer.
                heartTimer = new System.Timers.Timer(20000);
                heartTimer.Elapsed += HeartTimer_Elapsed;
                heartTimer.Start();
                ReportStartup();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fire-and-forget with a 5 s timeout. The status code is ignored, and all failures are
        /// dropped.
        /// </summary>
        private async void HttpGet(string uri)
        {
            try
            {
                using HttpClient client = new HttpClient();
                client.Timeout = TimeSpan.FromSeconds(5);

                var response = await client.GetAsync(uri);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stays 0 until SetUid is called, so a startup report sent by Init before SetUid carries
        /// yyuid=0.
        /// </summary>
        private long m_lUid { get; set; }
        public void SetUid(long uid)
        {
            try
            {
                m_lUid = uid;
            }
            catch
            {
            }
        }
        private void HeartTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                ReportHeartbeat();
            }
            catch
            {
            }
        }

        public void ReportStartup()
        {
            try
            {
                // The ati value is the local time as 14 digits: year, month, day, hour (24-hour),
                // minute and second.
                var uri = $"{sBaseUri}&yyuid={m_lUid}&eid=startup&ati={DateTime.Now.ToString("yyyyMMddHHmmss")}";
                HttpGet(uri);
            }
            catch
            {
            }
        }

        public void ReportHeartbeat()
        {
            try
            {
                var uri = $"{sBaseUri}&yyuid={m_lUid}&eid=heartbeat&ati={DateTime.Now.ToString("yyyyMMddHHmmss")}";
                HttpGet(uri);
            }
            catch
            {
            }
        }

        public void ReportEndup()
        {
            try
            {
                var uri = $"{sBaseUri}&yyuid={m_lUid}&eid=endup&ati={DateTime.Now.ToString("yyyyMMddHHmmss")}";
                HttpGet(uri);
            }
            catch
            {
            }
        }

        public void ReportEvent(string sEvent, string sDesc = "")
        {
            try
            {
                var uri = $"{sBaseUri}&yyuid={m_lUid}&eid={sEvent}&ati={DateTime.Now.ToString("yyyyMMddHHmmss")}";
                if (!string.IsNullOrEmpty(sDesc))
                {
                    // sDesc is added without URL encoding, and only when it is non-empty.
                    uri += "&eid_desc=" + sDesc;
                }
                HttpGet(uri);
            }
            catch
            {
            }
        }
    }
}
