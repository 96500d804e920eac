/*
 * Message-type codes for a pipe: ServiceMsgType covers messages started by the service process,
 * ClientMsgType those started by the client, and PrimaryPackType the top-level pack kind. The same
 * names carry different numbers across the two message enums, so codes cannot be cast from one to
 * the other.
 */
using Wup.Jce;

namespace DalraTra.Pipe
{
    /// <summary>
    /// 服务进程发起的消息类型，与该枚举对应
    /// </summary>
    public enum ServiceMsgType
    {
        Unknown = 0,

        kLoginRoom = 1,
        kLogoutRoom = 2,
        kSetVolume = 3,
        kSetMicVolume = 4,
        kSetAutoGain = 5,
        kSetEchoCancellation = 6,
        kSetDenoise = 7,
        kOpenMic = 8,
        kMuteMic = 9
    }

    /// <summary>
    /// 客户端服务发起的消息类型
    /// </summary>
    public enum ClientMsgType
    {
        /// <summary>
        /// Real codes start at 0 here, so a default ClientMsgType reads as kLoginRoom, whereas in
        /// ServiceMsgType 0 is Unknown.
        /// </summary>
        kLoginRoom = 0,
        kLogoutRoom = 1,
        kMicVolume = 2,
        kUserVolume = 3,
        kEngineVolume = 4,
        kDeviceList = 5,
        kLinkStatics = 6,
        kLoginState = 7

    }

    public enum PrimaryPackType
    {
        // 音频相关数据请求包
        kSecPackTypeAudio = 1000
    }

}
