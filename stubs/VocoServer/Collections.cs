// A stand-in for the product's backend (see Functions.cs), used by Voco's FavoriteVM through NetworkServer: each user's
// collected messages, kept in memory, newest last.
using System.Collections.Generic;
using LORREVIA;

namespace VocoServer
{
    public partial class Server
    {
        private readonly Dictionary<long, List<CollectionMessage>> m_mpCollection = new Dictionary<long, List<CollectionMessage>>();

        private List<CollectionMessage> Collection(long uid)
        {
            return Of(m_mpCollection, uid);
        }

        private void CollectMessage(long uid, CollectMessageReq q, CollectMessageRsp r)
        {
            Collection(uid).Add(new CollectionMessage
            {
                lCollectionId = NextId(),
                lSendUid = q.lSendUid,
                lSendTime = q.lSendTime,
                lCollectTime = Now(),
                vContent = q.vContent,
                vImage = q.vImage,
                sExtraInfo = q.sExtraInfo,
                vVideo = q.vVideo,
            });
        }
    }
}
