/*
 * Requests posting a message into a room channel on behalf of the user in tId. It carries the type
 * code, raw content bytes, a replied-to message id, the mentioned user ids and a video play time.
 * It uses JCE tags 0 to 7. Compared with the direct-message request, the room and channel ids take
 * tags 1 and 2. That shifts content to tag 4 and the play time to tag 7, so the two request types
 * are not interchangeable on the wire.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Wup.Jce;

namespace LORREVIA
{
   public sealed class SendRoomMessageReq : JceStruct 
   {
      public UserId tId { get; set; }

      private long _lRoomId = 0L;
      public long lRoomId { 
         get{ return _lRoomId;}
         set{_lRoomId = value;}
      }

      private long _lChannelId = 0L;
      public long lChannelId { 
         get{ return _lChannelId;}
         set{_lChannelId = value;}
      }

      private int _iMsgType = 0;
      public int iMsgType { 
         get{ return _iMsgType;}
         set{_iMsgType = value;}
      }

      /// <summary>
      /// vContent and vMentionUid start null, and each is written as one JCE list.
      /// </summary>
      public List<byte> vContent { get; set; }

      private long _lReplyMsgId = 0L;
      public long lReplyMsgId { 
         get{ return _lReplyMsgId;}
         set{_lReplyMsgId = value;}
      }

      public List<Int64> vMentionUid { get; set; }

      private long _lVideoPlayTime = 0L;
      public long lVideoPlayTime { 
         get{ return _lVideoPlayTime;}
         set{_lVideoPlayTime = value;}
      }

      public override void WriteTo(JceOutputStream _os)
      {
         _os.Write(tId, 0);
         _os.Write(lRoomId, 1);
         _os.Write(lChannelId, 2);
         _os.Write(iMsgType, 3);
         _os.Write(vContent, 4);
         _os.Write(lReplyMsgId, 5);
         _os.Write(vMentionUid, 6);
         _os.Write(lVideoPlayTime, 7);
      }
      public override void ReadFrom(JceInputStream _is)
      {
         tId = _is.Read<UserId>(tId, 0, false);
         lRoomId = _is.Read(lRoomId, 1, false);
         lChannelId = _is.Read(lChannelId, 2, false);
         iMsgType = _is.Read(iMsgType, 3, false);
         vContent = _is.Read<List<byte>>(vContent, 4, false);
         lReplyMsgId = _is.Read(lReplyMsgId, 5, false);
         // The typed read makes tag 6 decode as a list of Int64 ids.
         vMentionUid = _is.Read<List<Int64>>(vMentionUid, 6, false);
         lVideoPlayTime = _is.Read(lVideoPlayTime, 7, false);
      }
      public override void Display(StringBuilder _os, int _level)
      {
         JceDisplayer _ds = new JceDisplayer(_os, _level);
         _ds.Display(tId, "tId");
         _ds.Display(lRoomId, "lRoomId");
         _ds.Display(lChannelId, "lChannelId");
         _ds.Display(iMsgType, "iMsgType");
         _ds.Display(vContent, "vContent");
         _ds.Display(lReplyMsgId, "lReplyMsgId");
         _ds.Display(vMentionUid, "vMentionUid");
         _ds.Display(lVideoPlayTime, "lVideoPlayTime");
      }
   }
}
