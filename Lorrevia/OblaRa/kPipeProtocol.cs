/*
 * Kinds of packet sent over the pipe: request, response, push, business and heartbeat, numbered 0
 * to 4.
 */
namespace OblaRa
{
    public enum kPipeProtocol
    {
        kPackTypeTafReq = 0,
        kPackTypeTafRsp = 1,
        kPackTypeTafPush = 2,
        kPackTypeBusiness = 3,
        kPackTypeHeartBeat = 4,
    }
}
