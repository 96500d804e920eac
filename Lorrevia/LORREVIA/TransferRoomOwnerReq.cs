/*
 * Requests that ownership of room lRoomId pass to user lToUid, acting as the user in tId, with the
 * three values under JCE tags 0, 1 and 2.
 */
using System.Text;

using Wup.Jce;

namespace LORREVIA
{
   public sealed class TransferRoomOwnerReq : JceStruct 
   {
      /// <summary>
      /// Nested UserId that is null until assigned or read.
      /// </summary>
      public UserId tId { get; set; }

      private long _lRoomId = 0L;
      public long lRoomId { 
         get{ return _lRoomId;}
         set{_lRoomId = value;}
      }

      private long _lToUid = 0L;
      public long lToUid { 
         get{ return _lToUid;}
         set{_lToUid = value;}
      }

      /// <summary>
      /// The tag numbers here and in ReadFrom must stay paired for the struct to round-trip.
      /// </summary>
      public override void WriteTo(JceOutputStream _os)
      {
         _os.Write(tId, 0);
         _os.Write(lRoomId, 1);
         _os.Write(lToUid, 2);
      }
      public override void ReadFrom(JceInputStream _is)
      {
         tId = _is.Read<UserId>(tId, 0, false);
         lRoomId = _is.Read(lRoomId, 1, false);
         lToUid = _is.Read(lToUid, 2, false);
      }
      public override void Display(StringBuilder _os, int _level)
      {
         JceDisplayer _ds = new JceDisplayer(_os, _level);
         _ds.Display(tId, "tId");
         _ds.Display(lRoomId, "lRoomId");
         _ds.Display(lToUid, "lToUid");
      }
   }
}
