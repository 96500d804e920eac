/*
 * Asks to settle a relation between the user in tId and the user lToUid. It sends a settle-type
 * code and a free-text message, and the four fields use JCE tags 0 to 3.
 */
using System.Text;

using Wup.Jce;

namespace LORREVIA
{
   public sealed class SettleUserRelationReq : JceStruct 
   {
      public UserId tId { get; set; }

      private long _lToUid = 0L;
      public long lToUid { 
         get{ return _lToUid;}
         set{_lToUid = value;}
      }

      /// <summary>
      /// iSettleType is an integer code with no checks here; the class only stores and encodes it.
      /// </summary>
      private int _iSettleType = 0;
      public int iSettleType { 
         get{ return _iSettleType;}
         set{_iSettleType = value;}
      }

      /// <summary>
      /// Starts empty rather than null until set or read.
      /// </summary>
      private string _sMessage = "";
      public string sMessage { 
         get{ return _sMessage;}
         set{_sMessage = value;}
      }

      public override void WriteTo(JceOutputStream _os)
      {
         _os.Write(tId, 0);
         _os.Write(lToUid, 1);
         _os.Write(iSettleType, 2);
         _os.Write(sMessage, 3);
      }
      public override void ReadFrom(JceInputStream _is)
      {
         tId = _is.Read<UserId>(tId, 0, false);
         lToUid = _is.Read(lToUid, 1, false);
         iSettleType = _is.Read(iSettleType, 2, false);
         sMessage = _is.Read(sMessage, 3, false);
      }
      public override void Display(StringBuilder _os, int _level)
      {
         JceDisplayer _ds = new JceDisplayer(_os, _level);
         _ds.Display(tId, "tId");
         _ds.Display(lToUid, "lToUid");
         _ds.Display(iSettleType, "iSettleType");
         _ds.Display(sMessage, "sMessage");
      }
   }
}
