/*
 * Requests an online-status change for the user in tId. It sends the status code as an int under
 * JCE tag 1, after the nested UserId under tag 0.
 */
using System.Text;

using Wup.Jce;

namespace LORREVIA
{
   public sealed class SetOnlineStatusReq : JceStruct 
   {
      public UserId tId { get; set; }

      /// <summary>
      /// The status code is passed through as given, with no range checks.
      /// </summary>
      private int _iOnlineStatus = 0;
      public int iOnlineStatus { 
         get{ return _iOnlineStatus;}
         set{_iOnlineStatus = value;}
      }

      public override void WriteTo(JceOutputStream _os)
      {
         _os.Write(tId, 0);
         _os.Write(iOnlineStatus, 1);
      }
      public override void ReadFrom(JceInputStream _is)
      {
         tId = _is.Read<UserId>(tId, 0, false);
         iOnlineStatus = _is.Read(iOnlineStatus, 1, false);
      }
      public override void Display(StringBuilder _os, int _level)
      {
         JceDisplayer _ds = new JceDisplayer(_os, _level);
         _ds.Display(tId, "tId");
         _ds.Display(iOnlineStatus, "iOnlineStatus");
      }
   }
}
