/*
 * Requests delivery of a message from the user identified by tId to the single user lToUid. It
 * also carries a type code, raw content bytes, the id of a message it replies to and a video play
 * time. Fields go out as JCE tags 0 to 5, and ReadFrom expects the same numbers in the same order.
 */
using System.Collections.Generic;
using System.Text;

using Wup.Jce;

namespace LORREVIA
{
   public sealed class SendMessageReq : JceStruct 
   {
      public UserId tId { get; set; }

      private long _lToUid = 0L;
      public long lToUid { 
         get{ return _lToUid;}
         set{_lToUid = value;}
      }

      private int _iMsgType = 0;
      public int iMsgType { 
         get{ return _iMsgType;}
         set{_iMsgType = value;}
      }

      /// <summary>
      /// Content is an opaque byte list with no initializer, so it stays null until set. Nothing
      /// here checks it against iMsgType.
      /// </summary>
      public List<byte> vContent { get; set; }

      private long _lReplyMsgId = 0L;
      public long lReplyMsgId { 
         get{ return _lReplyMsgId;}
         set{_lReplyMsgId = value;}
      }

      private long _lVideoPlayTime = 0L;
      public long lVideoPlayTime { 
         get{ return _lVideoPlayTime;}
         set{_lVideoPlayTime = value;}
      }

      public override void WriteTo(JceOutputStream _os)
      {
         _os.Write(tId, 0);
         _os.Write(lToUid, 1);
         _os.Write(iMsgType, 2);
         _os.Write(vContent, 3);
         _os.Write(lReplyMsgId, 4);
         _os.Write(lVideoPlayTime, 5);
      }
      public override void ReadFrom(JceInputStream _is)
      {
         tId = _is.Read<UserId>(tId, 0, false);
         lToUid = _is.Read(lToUid, 1, false);
         iMsgType = _is.Read(iMsgType, 2, false);
         // Decoded with an explicit List<byte> type so that tag 3 comes back as a byte list.
         vContent = _is.Read<List<byte>>(vContent, 3, false);
         lReplyMsgId = _is.Read(lReplyMsgId, 4, false);
         lVideoPlayTime = _is.Read(lVideoPlayTime, 5, false);
      }
      public override void Display(StringBuilder _os, int _level)
      {
         JceDisplayer _ds = new JceDisplayer(_os, _level);
         _ds.Display(tId, "tId");
         _ds.Display(lToUid, "lToUid");
         _ds.Display(iMsgType, "iMsgType");
         _ds.Display(vContent, "vContent");
         _ds.Display(lReplyMsgId, "lReplyMsgId");
         _ds.Display(lVideoPlayTime, "lVideoPlayTime");
      }
   }
}
