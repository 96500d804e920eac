/*
 * Carries a message posted in a room channel, together with the sender's display data, the users
 * it mentions and a message it replies to. It serializes as nine JCE tags, 0 to 8, in one order
 * shared by WriteTo, ReadFrom and Display. The two MessageData properties share a type but sit
 * under different tags, 2 and 6. Only the tag tells the current message apart from the replied
 * one, so those two numbers must not be swapped.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Wup.Jce;

namespace LORREVIA
{
   public sealed class RoomMessageNotice : JceStruct 
   {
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

      /// <summary>
      /// tMsg, vMentionUid, tReplyMsg and tUserInfo have no initializers, so they stay null until
      /// assigned or read.
      /// </summary>
      public MessageData tMsg { get; set; }

      /// <summary>
      /// A list of 64-bit user ids, encoded as one JCE list under tag 3. An empty list and a null
      /// one are different starting states here.
      /// </summary>
      public List<Int64> vMentionUid { get; set; }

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

      public MessageData tReplyMsg { get; set; }

      private string _sReplyNickname = "";
      public string sReplyNickname { 
         get{ return _sReplyNickname;}
         set{_sReplyNickname = value;}
      }

      public UserInfo tUserInfo { get; set; }

      public override void WriteTo(JceOutputStream _os)
      {
         _os.Write(lRoomId, 0);
         _os.Write(lChannelId, 1);
         _os.Write(tMsg, 2);
         _os.Write(vMentionUid, 3);
         _os.Write(sNickname, 4);
         _os.Write(sAvatar, 5);
         _os.Write(tReplyMsg, 6);
         _os.Write(sReplyNickname, 7);
         _os.Write(tUserInfo, 8);
      }
      public override void ReadFrom(JceInputStream _is)
      {
         lRoomId = _is.Read(lRoomId, 0, false);
         lChannelId = _is.Read(lChannelId, 1, false);
         tMsg = _is.Read<MessageData>(tMsg, 2, false);
         // The generic argument tells the reader to decode tag 3 as a list of Int64 values.
         vMentionUid = _is.Read<List<Int64>>(vMentionUid, 3, false);
         sNickname = _is.Read(sNickname, 4, false);
         sAvatar = _is.Read(sAvatar, 5, false);
         tReplyMsg = _is.Read<MessageData>(tReplyMsg, 6, false);
         sReplyNickname = _is.Read(sReplyNickname, 7, false);
         tUserInfo = _is.Read<UserInfo>(tUserInfo, 8, false);
      }
      public override void Display(StringBuilder _os, int _level)
      {
         JceDisplayer _ds = new JceDisplayer(_os, _level);
         _ds.Display(lRoomId, "lRoomId");
         _ds.Display(lChannelId, "lChannelId");
         _ds.Display(tMsg, "tMsg");
         _ds.Display(vMentionUid, "vMentionUid");
         _ds.Display(sNickname, "sNickname");
         _ds.Display(sAvatar, "sAvatar");
         _ds.Display(tReplyMsg, "tReplyMsg");
         _ds.Display(sReplyNickname, "sReplyNickname");
         _ds.Display(tUserInfo, "tUserInfo");
      }
   }
}
