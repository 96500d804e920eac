/*
 * Wraps a room's base info with a total member count. It uses only JCE tags 3 and 5, so WriteTo
 * and ReadFrom must keep those exact numbers rather than counting from 0.
 */
using System.Text;

using Wup.Jce;

namespace LORREVIA
{
   public sealed class RoomDetailInfo : JceStruct 
   {
      private long _lTotalMember = 0L;
      public long lTotalMember { 
         get{ return _lTotalMember;}
         set{_lTotalMember = value;}
      }

      /// <summary>
      /// Null until set or read; encoded as a nested RoomBaseInfo under tag 5.
      /// </summary>
      public RoomBaseInfo tBaseInfo { get; set; }

      public override void WriteTo(JceOutputStream _os)
      {
         _os.Write(lTotalMember, 3);
         _os.Write(tBaseInfo, 5);
      }
      public override void ReadFrom(JceInputStream _is)
      {
         lTotalMember = _is.Read(lTotalMember, 3, false);
         tBaseInfo = _is.Read<RoomBaseInfo>(tBaseInfo, 5, false);
      }
      public override void Display(StringBuilder _os, int _level)
      {
         JceDisplayer _ds = new JceDisplayer(_os, _level);
         _ds.Display(lTotalMember, "lTotalMember");
         _ds.Display(tBaseInfo, "tBaseInfo");
      }
   }
}
