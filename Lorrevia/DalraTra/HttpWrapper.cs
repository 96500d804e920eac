/*
 * Sends one encoded packet as an HTTP POST body to the first address in the shared static vIPs
 * list, then decodes the reply body back into a packet. Any failure yields null rather than an
 * exception, whether it is a non-success status or a thrown error, so callers treat null as
 * meaning no HTTP answer.
 */
using ZENTERIX;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Threading.Tasks;
using Wup;

namespace DalraTra
{
    public class HttpWrapper
    {
        /// <summary>
        /// NetHelper.InitAsync assigns its own HTTP list instance here, so only element 0 of that
        /// list is ever posted to.
        /// </summary>
        public static List<string> vIPs { get; set; } = new List<string>();

        public object objLock { get; set; } = new object();

        public HttpWrapper()
        {

        }

        public static async Task<UniPacket> ReqAsync(UniPacket pack)
        {
            UniPacket retPack = null;
            try
            {
                string sUri = "";
                if (vIPs != null && vIPs.Count > 0)
                {
                    sUri = vIPs[0];
                }
                using ByteArrayContent content = new ByteArrayContent(pack.Encode());

                using HttpClient httpClient = new HttpClient();
                Trace.WriteLine("wup: ReqAsync url=" + sUri + "  ..... ");
                using HttpResponseMessage message = await httpClient.PostAsync(sUri, content);

                if (message.IsSuccessStatusCode)
                {
                    Trace.WriteLine("wup: ReqAsync ok 111aaaaa ..... ");
                    var bytes = await message.Content.ReadAsByteArrayAsync();
                    // Decoding happens inside the try, so a malformed body also ends in a null
                    // return.
                    retPack = WupHelper.MakeupPacket(bytes);
                    Trace.WriteLine("wup: ReqAsync ok 111 ..... ");
                }
                else
                {
                    Trace.WriteLine("wup: ReqAsync failure 222 ..... ");
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("wup: http failure " + e.Message + "..... ");
            }

            return retPack;
        }
    }
}
