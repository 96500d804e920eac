/*
 * Result of an online-status change: an int result code and error text, written and read as JCE
 * tags 0 and 1 in the same order.
 */
using System.Text;

using Wup.Jce;

namespace LORREVIA
{
   public sealed class SetOnlineStatusRsp : JceStruct 
   {
      /// <summary>
      /// Both fields start with values rather than null, so WriteTo always has two values to encode
      /// even for an unset reply.
      /// </summary>
      private int _iRetCode = 0;
      public int iRetCode { 
         get{ return _iRetCode;}
         set{_iRetCode = value;}
      }

      private string _sErrMsg = "";
      public string sErrMsg { 
         get{ return _sErrMsg;}
         set{_sErrMsg = value;}
      }

      public override void WriteTo(JceOutputStream _os)
      {
         _os.Write(iRetCode, 0);
         _os.Write(sErrMsg, 1);
      }
      public override void ReadFrom(JceInputStream _is)
      {
         iRetCode = _is.Read(iRetCode, 0, false);
         sErrMsg = _is.Read(sErrMsg, 1, false);
      }
      public override void Display(StringBuilder _os, int _level)
      {
         JceDisplayer _ds = new JceDisplayer(_os, _level);
         _ds.Display(iRetCode, "iRetCode");
         _ds.Display(sErrMsg, "sErrMsg");
      }
   }
}
