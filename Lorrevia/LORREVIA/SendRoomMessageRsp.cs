/*
 * Returns the result of a room message send, with the result code, error text, message id and send
 * time, plus the sender's UserInfo. Tags run 0 to 3 and then jump to 5 for tUserInfo. Tag 4 is not
 * used by this class, and ReadFrom must keep reading tUserInfo from 5.
 */
using System.Text;

using Wup.Jce;

namespace LORREVIA
{
   public sealed class SendRoomMessageRsp : JceStruct 
   {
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

      private long _lMsgId = 0L;
      public long lMsgId { 
         get{ return _lMsgId;}
         set{_lMsgId = value;}
      }

      private long _lSendTime = 0L;
      public long lSendTime { 
         get{ return _lSendTime;}
         set{_lSendTime = value;}
      }

      /// <summary>
      /// Starts null, unlike the other fields, which start at 0 or empty.
      /// </summary>
      public UserInfo tUserInfo { get; set; }

      public override void WriteTo(JceOutputStream _os)
      {
         _os.Write(iRetCode, 0);
         _os.Write(sErrMsg, 1);
         _os.Write(lMsgId, 2);
         _os.Write(lSendTime, 3);
         // Written under tag 5, matching the read in ReadFrom.
         _os.Write(tUserInfo, 5);
      }
      public override void ReadFrom(JceInputStream _is)
      {
         iRetCode = _is.Read(iRetCode, 0, false);
         sErrMsg = _is.Read(sErrMsg, 1, false);
         lMsgId = _is.Read(lMsgId, 2, false);
         lSendTime = _is.Read(lSendTime, 3, false);
         tUserInfo = _is.Read<UserInfo>(tUserInfo, 5, false);
      }
      public override void Display(StringBuilder _os, int _level)
      {
         JceDisplayer _ds = new JceDisplayer(_os, _level);
         _ds.Display(iRetCode, "iRetCode");
         _ds.Display(sErrMsg, "sErrMsg");
         _ds.Display(lMsgId, "lMsgId");
         _ds.Display(lSendTime, "lSendTime");
         _ds.Display(tUserInfo, "tUserInfo");
      }
   }
}
