/*
 * Asks to make channel lChannelId the default of room lRoomId on behalf of the user in tId,
 * encoded as JCE tags 0, 1 and 2.
 */
using System.Text;

using Wup.Jce;

namespace LORREVIA
{
   public sealed class SetDefaultChannelReq : JceStruct 
   {
      /// <summary>
      /// The caller's UserId is nested under tag 0 and stays null until assigned or read.
      /// </summary>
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

      public override void WriteTo(JceOutputStream _os)
      {
         _os.Write(tId, 0);
         _os.Write(lRoomId, 1);
         _os.Write(lChannelId, 2);
      }
      public override void ReadFrom(JceInputStream _is)
      {
         // The typed read decodes tag 0 as a UserId struct.
         tId = _is.Read<UserId>(tId, 0, false);
         lRoomId = _is.Read(lRoomId, 1, false);
         lChannelId = _is.Read(lChannelId, 2, false);
      }
      public override void Display(StringBuilder _os, int _level)
      {
         JceDisplayer _ds = new JceDisplayer(_os, _level);
         _ds.Display(tId, "tId");
         _ds.Display(lRoomId, "lRoomId");
         _ds.Display(lChannelId, "lChannelId");
      }
   }
}
