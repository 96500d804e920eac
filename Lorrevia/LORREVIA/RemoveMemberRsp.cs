/*
 * Carries the reply to a member-removal request as a result code and error text. WriteTo encodes
 * them as JCE tags 0 and 1, and ReadFrom decodes them from those same tags.
 */
using System.Text;

using Wup.Jce;

namespace LORREVIA
{
   public sealed class RemoveMemberRsp : JceStruct 
   {
      /// <summary>
      /// Starts at 0, and the message starts empty, so a reply nobody filled in still has a value
      /// in each field for WriteTo to encode.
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
