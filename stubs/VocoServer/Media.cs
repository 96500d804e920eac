// A stand-in for the product's backend (see Functions.cs and Server.cs), used by Voco through NetworkServer and
// plain HTTP: who is in each voice channel (with the join and exit notices AllDataVM handles), the report reasons
// it offers and each report it takes, the blank picture its file storage gives as a video's snapshot, and the
// feedback service FeedbackDialog and Shared/Log/Utils.UploadLog post to (VOCO_FEEDBACK_URL): each feedback under
// a new id, with the log zip uploaded for it; all kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using DalraTra;
using LORREVIA;
using Wup.Jce;

namespace VocoServer
{
    public partial class Server
    {
        private const string FeedbackPath = "/feedback/";

        /// <summary>
        /// A blank 320x180 grey PNG, the snapshot of every stored video: the stand-in decodes no video.
        /// </summary>
        private static readonly byte[] SnapshotPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAUAAAAC0AgAAAACKP7JsAAAAT0lEQVR42u3MQREAAAgDoJ39k5jSEvsJAciWTcqEQqFQKBQKhUKhUCgUCoVCoVAo" +
            "FAqFQqFQKBQKhUKhUCgUCoVCoVAoFAqFQqFQKBR+CA/5nzaHvXIXdgAAAABJRU5ErkJggg==");

        /// <summary>
        /// The report reasons offered, with the ids the client's own fallback list has.
        /// </summary>
        private static readonly List<ReportReason> ReportReasons = new List<ReportReason>
        {
            new ReportReason { iReportReason = 100009, sReasonDesc = "涉政" },
            new ReportReason { iReportReason = 100010, sReasonDesc = "暴恐血腥" },
            new ReportReason { iReportReason = 100011, sReasonDesc = "色情、低俗" },
            new ReportReason { iReportReason = 100012, sReasonDesc = "涉赌" },
            new ReportReason { iReportReason = 100013, sReasonDesc = "诈骗" },
            new ReportReason { iReportReason = 100014, sReasonDesc = "私服、外挂" },
            new ReportReason { iReportReason = 100015, sReasonDesc = "未授权内容" },
            new ReportReason { iReportReason = 100016, sReasonDesc = "其他违规行为" },
            new ReportReason { iReportReason = 100017, sReasonDesc = "声音违规" },
        };

        /// <summary>
        /// Voice channel id to the users in it.
        /// </summary>
        private readonly Dictionary<long, HashSet<long>> m_mpMediaUser = new Dictionary<long, HashSet<long>>();
        private readonly List<ReportContentReq> m_vReport = new List<ReportContentReq>();
        /// <summary>
        /// Feedback id to the query addFeedBack was posted with and the log zip uploaded for it (null until then).
        /// </summary>
        private readonly Dictionary<string, (string sQuery, byte[] vLogZip)> m_mpFeedback = new Dictionary<string, (string, byte[])>();

        /// <summary>
        /// The users in the voice channel, or null (and the response refused) when the room or that voice channel is unknown.
        /// </summary>
        private HashSet<long> MediaUsers(long lRoomId, long lChannelId, JceStruct rsp)
        {
            var room = FindRoom(lRoomId, rsp);
            if (room == null)
            {
                return null;
            }
            if (!room.vChannel.Any(x => x.lChannelId == lChannelId && x.iChannelType == (int)EChannelType.CHANNEL_TYPE_VOICE))
            {
                Fail(rsp, "no such voice channel");
                return null;
            }
            return Of(m_mpMediaUser, lChannelId);
        }

        /// <summary>
        /// Puts uid in the voice channel and tells everyone; the channel is the voice session its users share.
        /// </summary>
        private long EnterMedia(long uid, long lRoomId, long lChannelId)
        {
            Of(m_mpMediaUser, lChannelId).Add(uid);
            Push(EVocoSecPackType.kSecPackTypeJoinMediaChannelNotice, new JoinMediaChannelNotice
            {
                lRoomId = lRoomId,
                lChannelId = lChannelId,
                tUser = new MediaChannelUser { lUid = uid, sNickname = Nickname(uid) }
            });
            return lChannelId;
        }

        /// <summary>
        /// Takes uid out of the voice channel and tells everyone; false when uid was not in it.
        /// </summary>
        private bool LeaveMedia(long uid, long lRoomId, long lChannelId)
        {
            if (!Of(m_mpMediaUser, lChannelId).Remove(uid))
            {
                return false;
            }
            Push(EVocoSecPackType.kSecPackTypeExitMediaChannelNotice, new ExitMediaChannelNotice { lRoomId = lRoomId, lChannelId = lChannelId, lUid = uid });
            return true;
        }

        private void JoinMediaChannel(long uid, JoinMediaChannelReq q, JoinMediaChannelRsp r)
        {
            if (MediaUsers(q.lRoomId, q.lChannelId, r) != null)
            {
                r.lSessionId = EnterMedia(uid, q.lRoomId, q.lChannelId);
            }
        }

        private void SwitchMediaChannel(long uid, SwitchMediaChannelReq q, SwitchMediaChannelRsp r)
        {
            if (MediaUsers(q.lRoomId, q.lChannelId, r) == null)
            {
                return;
            }
            LeaveMedia(uid, q.lFromRoomId, q.lFromChannelId);
            r.lSessionId = EnterMedia(uid, q.lRoomId, q.lChannelId);
        }

        private void ExitMediaChannel(long uid, ExitMediaChannelReq q, ExitMediaChannelRsp r)
        {
            if (MediaUsers(q.lRoomId, q.lChannelId, r) != null && !LeaveMedia(uid, q.lRoomId, q.lChannelId))
            {
                Fail(r, "not in this voice channel");
            }
        }

        private void ReportContent(long uid, ReportContentReq q, ReportContentRsp r)
        {
            if (!ReportReasons.Any(x => x.iReportReason == q.iReportReason))
            {
                r.iRetCode = -1;
                r.sMsg = "no such report reason";
                return;
            }
            m_vReport.Add(q);
        }

        /// <summary>
        /// The feedback service: {FeedbackPath}addFeedBack?fbType=..&amp;fbDetails=..&amp;uid=.. keeps the feedback
        /// and answers {"result":1,"fbId":"(new id)",...}, as FeedbackDialog reads it; {FeedbackPath}uploadLog?fbId=(id)
        /// keeps the posted log zip under that feedback, and an unknown id is refused (404, result 0).
        /// </summary>
        private async Task ServeFeedback(HttpListenerContext ctx, string path)
        {
            var body = new MemoryStream();
            await ctx.Request.InputStream.CopyToAsync(body);
            string fbId = ctx.Request.QueryString["fbId"] ?? "";
            bool bKnown = true;
            lock (m_stateLock)
            {
                if (path == FeedbackPath + "addFeedBack")
                {
                    fbId = NextId().ToString();
                    m_mpFeedback[fbId] = (ctx.Request.Url.Query, null);
                }
                else if (path == FeedbackPath + "uploadLog" && m_mpFeedback.TryGetValue(fbId, out var fb))
                {
                    m_mpFeedback[fbId] = (fb.sQuery, body.ToArray());
                }
                else
                {
                    bKnown = false;
                }
            }
            ctx.Response.StatusCode = bKnown ? 200 : 404;
            string sAnswer = bKnown ? $"{{\"result\":1,\"fbId\":\"{fbId}\",\"description\":\"received\"}}" : "{\"result\":0,\"description\":\"no such feedback\"}";
            Log($"feedback {path} fbId={fbId} ({body.Length} bytes)");
            byte[] data = Encoding.UTF8.GetBytes(sAnswer);
            ctx.Response.ContentType = "application/json";
            await ctx.Response.OutputStream.WriteAsync(data, 0, data.Length);
            ctx.Response.Close();
        }
    }
}
