// A stand-in for the product's backend (see Functions.cs), used by Voco's community channels through NetworkServer:
// each channel's posts, each post's comments and who likes which post or comment, kept in memory; posts, comments,
// likes and deletions push their notices to the room's members.
using System.Collections.Generic;
using System.Linq;
using DalraTra;
using LORREVIA;
using Wup;
using Wup.Jce;

namespace VocoServer
{
    public partial class Room
    {
        /// <summary>
        /// Posts by channel and comments by post, oldest first.
        /// </summary>
        public Dictionary<long, List<PostData>> mpPost = new Dictionary<long, List<PostData>>();
        public Dictionary<long, List<CommentData>> mpComment = new Dictionary<long, List<CommentData>>();
        /// <summary>
        /// Each like as (post or comment id, uid).
        /// </summary>
        public HashSet<(long lId, long uid)> vLike = new HashSet<(long, long)>();
    }

    public partial class Server
    {
        private List<PostData> Posts(long lRoomId, long lChannelId, JceStruct rsp, out Room room)
        {
            room = FindRoom(lRoomId, rsp);
            if (FindChannel(room, lChannelId, rsp) == null)
            {
                return null;
            }
            return Of(room.mpPost, lChannelId);
        }

        private PostData FindPost(long lRoomId, long lChannelId, long lPostId, JceStruct rsp, out Room room)
        {
            var v = Posts(lRoomId, lChannelId, rsp, out room);
            var post = v?.FirstOrDefault(x => x.lPostId == lPostId);
            if (v != null && post == null)
            {
                Fail(rsp, "no such post");
            }
            return post;
        }

        /// <summary>
        /// A copy of a kept post or comment, for an answer that sets the asker's iMyLike in it.
        /// </summary>
        private static T Copy<T>(T x) where T : JceStruct, new()
        {
            return WupHelper.ByteToResp<T>(x.RespToBytes());
        }

        private void SendPost(long uid, SendPostReq q, SendPostRsp r)
        {
            var v = Posts(q.lRoomId, q.lChannelId, r, out var room);
            if (v == null)
            {
                return;
            }
            r.lSendTime = Now();
            // the client walks the image and video lists of every post it shows
            var post = new PostData { lPostId = r.lPostId, lSendUid = uid, vContent = q.vContent, vImage = q.vImage ?? new List<string>(), vVideo = q.vVideo ?? new List<string>(), lSendTime = r.lSendTime };
            v.Add(post);
            PushMembers(room, EVocoSecPackType.kSecPackTypeNewPostNotice, new CommunityPostNotice { lRoomId = q.lRoomId, lChannelId = q.lChannelId, tPost = post, sNickname = Nickname(uid) });
        }

        /// <summary>
        /// Pages back from the cursor as queryRoomMessage does, each page newest first.
        /// </summary>
        private void QueryPost(long uid, QueryPostReq q, QueryPostRsp r)
        {
            var v = Posts(q.lRoomId, q.lChannelId, r, out var room);
            if (v == null)
            {
                return;
            }
            var page = Page(v, x => x.lPostId, q.lPostCursor, q.lPageCount, out long cursor, out int end);
            r.lPostCursor = cursor;
            r.iEndFlag = end;
            foreach (var post in Enumerable.Reverse(page))
            {
                var p = Copy(post);
                p.iMyLike = room.vLike.Contains((post.lPostId, uid)) ? 1 : 0;
                r.vPost.Add(p);
                r.mpNickname[post.lSendUid] = Nickname(post.lSendUid);
            }
        }

        private void DeletePost(long uid, DeletePostReq q, DeletePostRsp r)
        {
            if (FindPost(q.lRoomId, q.lChannelId, q.lPostId, r, out var room) == null)
            {
                return;
            }
            room.mpPost[q.lChannelId].RemoveAll(x => x.lPostId == q.lPostId);
            room.mpComment.Remove(q.lPostId);
            PushMembers(room, EVocoSecPackType.kSecPackTypeDeletePostNotice, new DeletePostNotice { lRoomId = q.lRoomId, lChannelId = q.lChannelId, lPostId = q.lPostId });
        }

        private void SendComment(long uid, SendCommentReq q, SendCommentRsp r)
        {
            var post = FindPost(q.lRoomId, q.lChannelId, q.lPostId, r, out var room);
            if (post == null)
            {
                return;
            }
            r.lSendTime = Now();
            var comment = new CommentData { lCommentId = r.lCommentId, lSendUid = uid, vContent = q.vContent, lSendTime = r.lSendTime, lReplyUid = q.lReplyUid };
            Of(room.mpComment, q.lPostId).Add(comment);
            post.iCommentCount++;
            PushMembers(room, EVocoSecPackType.kSecPackTypeNewCommentNotice, new CommunityCommentNotice
            {
                lRoomId = q.lRoomId,
                lChannelId = q.lChannelId,
                lPostId = q.lPostId,
                tComment = comment,
                sNickname = Nickname(uid),
                sReplyNickname = q.lReplyUid != 0 ? Nickname(q.lReplyUid) : ""
            });
        }

        /// <summary>
        /// Pages back from the cursor as queryRoomMessage does, each page oldest first.
        /// </summary>
        private void QueryComment(long uid, QueryCommentReq q, QueryCommentRsp r)
        {
            if (FindPost(q.lRoomId, q.lChannelId, q.lPostId, r, out var room) == null)
            {
                return;
            }
            var v = Of(room.mpComment, q.lPostId);
            var page = Page(v, x => x.lCommentId, q.lCommentCursor, q.lPageCount, out long cursor, out int end);
            r.lCommentCursor = cursor;
            r.iEndFlag = end;
            r.lCommentCount = v.Count;
            foreach (var comment in page)
            {
                var c = Copy(comment);
                c.iMyLike = room.vLike.Contains((comment.lCommentId, uid)) ? 1 : 0;
                r.vComment.Add(c);
                r.mpNickname[comment.lSendUid] = Nickname(comment.lSendUid);
                if (comment.lReplyUid != 0)
                {
                    r.mpNickname[comment.lReplyUid] = Nickname(comment.lReplyUid);
                }
            }
        }

        private void DeleteComment(long uid, DeleteCommentReq q, DeleteCommentRsp r)
        {
            var post = FindPost(q.lRoomId, q.lChannelId, q.lPostId, r, out var room);
            if (post == null)
            {
                return;
            }
            if (Of(room.mpComment, q.lPostId).RemoveAll(x => x.lCommentId == q.lCommentId) == 0)
            {
                Fail(r, "no such comment");
                return;
            }
            post.iCommentCount--;
            PushMembers(room, EVocoSecPackType.kSecPackTypeDeleteCommentNotice, new DeleteCommentNotice { lRoomId = q.lRoomId, lChannelId = q.lChannelId, lPostId = q.lPostId, lCommentId = q.lCommentId });
        }

        /// <summary>
        /// Likes the post (lCommentId 0) or one of its comments with iOpType 0 and takes the like back
        /// otherwise; liking twice or taking back a like not given changes nothing and pushes nothing.
        /// </summary>
        private void SendLike(long uid, SendLikeReq q, SendLikeRsp r)
        {
            var post = FindPost(q.lRoomId, q.lChannelId, q.lPostId, r, out var room);
            if (post == null)
            {
                return;
            }
            var comment = Of(room.mpComment, q.lPostId).FirstOrDefault(x => x.lCommentId == q.lCommentId);
            if (q.lCommentId != 0 && comment == null)
            {
                Fail(r, "no such comment");
                return;
            }
            var like = (q.lCommentId != 0 ? q.lCommentId : q.lPostId, uid);
            if (!(q.iOpType == 0 ? room.vLike.Add(like) : room.vLike.Remove(like)))
            {
                return;
            }
            int iStep = q.iOpType == 0 ? 1 : -1;
            if (comment != null)
            {
                comment.iLikeCount += iStep;
            }
            else
            {
                post.iLikeCount += iStep;
            }
            PushMembers(room, EVocoSecPackType.kSecPackTypeCommunityLikeNotice, new CommunityLikeNotice
            {
                lRoomId = q.lRoomId,
                lChannelId = q.lChannelId,
                lPostId = q.lPostId,
                lCommentId = q.lCommentId,
                iOpType = q.iOpType,
                lSendUid = uid
            });
        }
    }
}
