using System;
using System.Text;
using Wup.Jce;

namespace Wup
{
    /// <summary>
    /// wup打包解包
    /// </summary>
    public static class WupHelper
    {
        /// <summary>
        /// A request goes in the packet under "tReq"; the server puts its reply under "tRsp" and
        /// the return code under "".
        /// </summary>
        public const string REQ_NAME = "tReq";

        public const string RSP_NAME = "tRsp";

        public static UniPacket MakeupPacket(JceStruct req, string servant, string func)
        {
            UniPacket pack = new UniPacket
            {
                ServantName = servant,
                FuncName = func
            };
            pack.Put(REQ_NAME, req);
            return pack;
        }

        /// <summary>
        /// 将收到的字节还原成包; a bad packet throws
        /// </summary>
        public static UniPacket MakeupPacket(byte[] data)
        {
            UniPacket pack = new UniPacket();
            pack.Decode(data, 0);
            return pack;
        }

        /// <summary>
        /// 取出响应结构体; null when the packet is null or holds no readable reply
        /// </summary>
        public static T PacketToResp<T>(UniPacket pack) where T : JceStruct, new()
        {
            try
            {
                return pack?.Get<T>(RSP_NAME, null);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 字节还原成结构体; null on bad input
        /// </summary>
        public static T ByteToResp<T>(byte[] data) where T : JceStruct, new()
        {
            try
            {
                T rsp = new T();
                rsp.ReadFrom(new JceInputStream(data));
                return rsp;
            }
            catch
            {
                return null;
            }
        }

        public static byte[] RespToBytes(this JceStruct rsp)
        {
            JceOutputStream os = new JceOutputStream();
            rsp.WriteTo(os);
            return os.toByteArray();
        }

        /// <summary>
        /// Text content goes as its UTF-8 bytes, as text message content is read back.
        /// </summary>
        public static byte[] RespToBytes(this string text)
        {
            return Encoding.UTF8.GetBytes(text ?? "");
        }

        public static string RspToBase64(this JceStruct rsp)
        {
            return Convert.ToBase64String(RespToBytes(rsp));
        }
    }
}
