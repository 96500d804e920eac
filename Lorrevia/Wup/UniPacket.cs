using System;
using System.Collections.Generic;
using Wup.Jce;

namespace Wup
{
    /// <summary>
    /// wup请求/响应包
    /// </summary>
    public class UniPacket
    {
        /// <summary>
        /// On the wire: a 4-byte big-endian total length (itself included), then the request
        /// packet: version (3) at tag 1, packet type 2, message type 3, request id 4, servant 5,
        /// function 6, the payload 7, timeout 8, context 9, status 10. The payload is a map of
        /// names to values each written at tag 0.
        /// </summary>
        private const short PACKET_VERSION = 3;

        private Dictionary<string, byte[]> _data = new Dictionary<string, byte[]>();

        public int RequestId { get; set; }

        public string ServantName { get; set; } = "";

        public string FuncName { get; set; } = "";

        /// <summary>
        /// 放入一个命名数据
        /// </summary>
        public void Put<T>(string name, T value)
        {
            JceOutputStream os = new JceOutputStream();
            os.Write(value, 0);
            _data[name] = os.toByteArray();
        }

        /// <summary>
        /// 取出一个命名数据; a missing name gives back the default
        /// </summary>
        public T Get<T>(string name, T defaultValue)
        {
            if (!_data.TryGetValue(name, out byte[] bytes))
            {
                return defaultValue;
            }
            return new JceInputStream(bytes).Read(defaultValue, 0, true);
        }

        public byte[] Encode()
        {
            JceOutputStream body = new JceOutputStream();
            body.Write(_data, 0);

            JceOutputStream os = new JceOutputStream();
            os.Write(PACKET_VERSION, 1);
            os.Write((byte)0, 2);
            os.Write(0, 3);
            os.Write(RequestId, 4);
            os.Write(ServantName, 5, false);
            os.Write(FuncName, 6, false);
            os.Write(body.toByteArray(), 7);
            os.Write(0, 8);
            os.Write(new Dictionary<string, string>(), 9);
            os.Write(new Dictionary<string, string>(), 10);
            byte[] packet = os.toByteArray();

            byte[] buffer = new byte[packet.Length + 4];
            int length = buffer.Length;
            buffer[0] = (byte)(length >> 24);
            buffer[1] = (byte)(length >> 16);
            buffer[2] = (byte)(length >> 8);
            buffer[3] = (byte)length;
            Array.Copy(packet, 0, buffer, 4, packet.Length);
            return buffer;
        }

        /// <summary>
        /// Reads a packet that Encode wrote, starting at pos (the length prefix).
        /// </summary>
        public void Decode(byte[] buffer, int pos = 0)
        {
            JceInputStream _is = new JceInputStream(buffer, pos + 4);
            _is.Read(PACKET_VERSION, 1, true);
            RequestId = _is.Read(RequestId, 4, true);
            ServantName = _is.Read(ServantName, 5, true);
            FuncName = _is.Read(FuncName, 6, true);
            byte[] body = _is.Read((byte[])null, 7, true);
            _data = new JceInputStream(body).Read(new Dictionary<string, byte[]>(), 0, true);
        }
    }
}
