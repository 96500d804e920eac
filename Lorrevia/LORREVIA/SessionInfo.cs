/*
 * Summarises one conversation with another user: the peer's id, name, avatar and online status,
 * the unread count and the most recent message. The six fields map to JCE tags 0 to 5 in one order
 * used by WriteTo, ReadFrom and Display.
 */
using System.Text;

using Wup.Jce;

namespace LORREVIA
{
   public sealed class SessionInfo : JceStruct 
   {
      private long _lUid = 0L;
      public long lUid { 
         get{ return _lUid;}
         set{_lUid = value;}
      }

      private string _sNickname = "";
      public string sNickname { 
         get{ return _sNickname;}
         set{_sNickname = value;}
      }

      private string _sAvatar = "";
      public string sAvatar { 
         get{ return _sAvatar;}
         set{_sAvatar = value;}
      }

      private int _iOnlineStatus = 0;
      public int iOnlineStatus { 
         get{ return _iOnlineStatus;}
         set{_iOnlineStatus = value;}
      }

      /// <summary>
      /// Held as a 64-bit count starting at 0. Nothing here increments it or checks it.
      /// </summary>
      private long _lUnreadCount = 0L;
      public long lUnreadCount { 
         get{ return _lUnreadCount;}
         set{_lUnreadCount = value;}
      }

      /// <summary>
      /// The latest message is a nested ChatMessageData that is null until set or read, encoded
      /// under tag 5.
      /// </summary>
      public ChatMessageData tRecentMsg { get; set; }

      public override void WriteTo(JceOutputStream _os)
      {
         _os.Write(lUid, 0);
         _os.Write(sNickname, 1);
         _os.Write(sAvatar, 2);
         _os.Write(iOnlineStatus, 3);
         _os.Write(lUnreadCount, 4);
         _os.Write(tRecentMsg, 5);
      }
      public override void ReadFrom(JceInputStream _is)
      {
         lUid = _is.Read(lUid, 0, false);
         sNickname = _is.Read(sNickname, 1, false);
         sAvatar = _is.Read(sAvatar, 2, false);
         iOnlineStatus = _is.Read(iOnlineStatus, 3, false);
         lUnreadCount = _is.Read(lUnreadCount, 4, false);
         // The typed read makes tag 5 decode as a ChatMessageData struct.
         tRecentMsg = _is.Read<ChatMessageData>(tRecentMsg, 5, false);
      }
      public override void Display(StringBuilder _os, int _level)
      {
         JceDisplayer _ds = new JceDisplayer(_os, _level);
         _ds.Display(lUid, "lUid");
         _ds.Display(sNickname, "sNickname");
         _ds.Display(sAvatar, "sAvatar");
         _ds.Display(iOnlineStatus, "iOnlineStatus");
         _ds.Display(lUnreadCount, "lUnreadCount");
         _ds.Display(tRecentMsg, "tRecentMsg");
      }
   }
}
