/*
 * Posts an encoded packet to the gateway URI and decodes the response body into a packet. A new
 * HttpClient is made for each call. The method returns null when the status is not a success or
 * when any step throws, including encoding.
 */
using System.Net.Http;
using System.Threading.Tasks;
using ZENTERIX;
using Wup;

namespace DalraTra.Network
{
    public class HttpHelper
    {
        /// <summary>
        /// Read on every call, so a new value applies to all later requests.
        /// </summary>
        public static string sReqUri { get; set; } = "http://gateway.service.example:80";

        public HttpHelper()
        {
        }

        public static async Task<UniPacket> ReqAsync(UniPacket pack)
        {
            UniPacket retPack = null;
            try
            {
                using var content = new ByteArrayContent(pack.Encode());
                using var httpClient = new HttpClient();

                #region packet
                using HttpResponseMessage response = await httpClient.PostAsync(sReqUri,content);

                if (response.IsSuccessStatusCode)
                {
                    retPack = WupHelper.MakeupPacket(await response.Content.ReadAsByteArrayAsync());
                }
                #endregion
            }
            catch (System.Exception)
            {
            }
            return retPack;

        }
    }
}
