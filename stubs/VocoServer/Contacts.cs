// A stand-in for the product's backend (see Functions.cs), used by Voco's IMVM and IMContactVM through NetworkServer:
// each user's friends, friend requests (listed for their receiver until accepted or refused), blacklist and how far
// they have read each private chat, kept in memory; each relation change pushes the notice the client handles.
using System.Collections.Generic;
using System.Linq;
using DalraTra;
using LORREVIA;

namespace VocoServer
{
    public partial class Server
    {
        private readonly Dictionary<long, HashSet<long>> m_mpFriend = new Dictionary<long, HashSet<long>>();
        private readonly Dictionary<long, HashSet<long>> m_mpBlack = new Dictionary<long, HashSet<long>>();
        private readonly Dictionary<long, List<FriendRequestInfo>> m_mpFriendRequest = new Dictionary<long, List<FriendRequestInfo>>();
        /// <summary>
        /// (uid, peer) to the id of the last message of their private chat that uid has read.
        /// </summary>
        private readonly Dictionary<(long, long), long> m_mpRead = new Dictionary<(long, long), long>();

        private FriendInfo Friend(long uid)
        {
            bool bOnline;
            lock (m_vClients)
            {
                bOnline = m_vClients.Any(x => x.lUid == uid);
            }
            return new FriendInfo { lUid = uid, sNickname = Nickname(uid), iOnlineStatus = bOnline ? 1 : 0 };
        }

        /// <summary>
        /// uid's friends, or with iOnline 1 only those connected now.
        /// </summary>
        private List<FriendInfo> FriendList(long uid, int iOnline)
        {
            return Of(m_mpFriend, uid).Select(Friend).Where(x => iOnline == 0 || x.iOnlineStatus == 1).ToList();
        }

        /// <summary>
        /// The messages of peer in their chat vMsg after the last one uid has read.
        /// </summary>
        private long Unread(long uid, long peer, List<ChatMessageData> vMsg)
        {
            m_mpRead.TryGetValue((uid, peer), out long lRead);
            return vMsg.Count(x => x.lSendUid == peer && x.lMsgId > lRead);
        }

        private void MarkMessageRead(long uid, MarkMessageReadReq q, MarkMessageReadRsp r)
        {
            if (!Chat(uid, q.lToUid).Any(x => x.lMsgId == q.lMsgId))
            {
                Fail(r, "no such message");
                return;
            }
            m_mpRead[(uid, q.lToUid)] = q.lMsgId;
        }

        /// <summary>
        /// A friend request goes to the receiver's list (replacing an earlier one of the same sender); accepting or
        /// refusing takes it off and tells the receiver's clients its status (1 accepted, 2 refused, as IMContactVM
        /// reads it); accepting, deleting, blacklisting (which ends a friendship) and unblacklisting tell both.
        /// </summary>
        private void SettleUserRelation(long uid, SettleUserRelationReq q, SettleUserRelationRsp r)
        {
            var eType = (ESettleUserRelationType)q.iSettleType;
            switch (eType)
            {
                case ESettleUserRelationType.SETTLE_RELATION_ADD_FRIEND:
                    Of(m_mpFriendRequest, q.lToUid).RemoveAll(x => x.lUid == uid);
                    Of(m_mpFriendRequest, q.lToUid).Add(new FriendRequestInfo { lUid = uid, sNickname = Nickname(uid), lTime = Now(), sMessage = q.sMessage });
                    Push(EVocoSecPackType.kSecPackTypeNewFriendRequestNotice, new FriendRequestNotice { lFromUid = uid, lToUid = q.lToUid, sMessage = q.sMessage, sNickname = Nickname(uid) }, q.lToUid);
                    return;
                case ESettleUserRelationType.SETTLE_RELATION_ACCEPT_FRIEND:
                case ESettleUserRelationType.SETTLE_RELATION_REFUSE_FRIEND:
                    FriendRequestInfo request = Of(m_mpFriendRequest, uid).FirstOrDefault(x => x.lUid == q.lToUid);
                    if (request == null)
                    {
                        Fail(r, "no such friend request");
                        return;
                    }
                    Of(m_mpFriendRequest, uid).Remove(request);
                    request.iRequestStatus = eType == ESettleUserRelationType.SETTLE_RELATION_ACCEPT_FRIEND ? 1 : 2;
                    Push(EVocoSecPackType.kSecPackTypeFriendRequestChangeNotice, new FriendRequestChangeNotice { lUid = uid, tRequestInfo = request }, uid);
                    if (request.iRequestStatus == 2)
                        return;
                    Of(m_mpFriend, uid).Add(q.lToUid);
                    Of(m_mpFriend, q.lToUid).Add(uid);
                    break;
                case ESettleUserRelationType.SETTLE_RELATION_DEL_FRIEND:
                    if (!Of(m_mpFriend, uid).Remove(q.lToUid))
                    {
                        Fail(r, "not a friend");
                        return;
                    }
                    Of(m_mpFriend, q.lToUid).Remove(uid);
                    break;
                case ESettleUserRelationType.SETTLE_RELATION_ADD_BLACK:
                    Of(m_mpBlack, uid).Add(q.lToUid);
                    Of(m_mpFriend, uid).Remove(q.lToUid);
                    Of(m_mpFriend, q.lToUid).Remove(uid);
                    break;
                case ESettleUserRelationType.SETTLE_RELATION_DEL_BLACK:
                    if (!Of(m_mpBlack, uid).Remove(q.lToUid))
                    {
                        Fail(r, "not in the blacklist");
                        return;
                    }
                    break;
                default:
                    Fail(r, "no such relation change");
                    return;
            }
            Push(EVocoSecPackType.kSecPackTypeFriendChangeNotice, new FriendChangeNotice { iType = q.iSettleType, tFromUser = Friend(uid), tToUser = Friend(q.lToUid) }, uid, q.lToUid);
        }
    }
}
