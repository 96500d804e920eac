/*
 * Describes one room member as six JCE tags, 0 to 5. WriteTo, ReadFrom and Display all follow one
 * order, so each property keeps the same tag number on the writing and reading sides.
 */
using System.Text;

using Wup.Jce;

namespace LORREVIA
{
   public sealed class RoomMemberInfo : JceStruct 
   {
      private long _lUid = 0L;
      public long lUid { 
         get{ return _lUid;}
         set{_lUid = value;}
      }

      /// <summary>
      /// iRole and iOnline are plain integer codes. This class only stores and encodes them and
      /// checks no range.
      /// </summary>
      private int _iRole = 0;
      public int iRole { 
         get{ return _iRole;}
         set{_iRole = value;}
      }

      private int _iOnline = 0;
      public int iOnline { 
         get{ return _iOnline;}
         set{_iOnline = value;}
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

      /// <summary>
      /// Unlike the string fields, which start empty, the nested UserInfo starts null. It is
      /// encoded as a struct under tag 5, after the member's own id, role, online flag, name and
      /// avatar.
      /// </summary>
      public UserInfo tUserInfo { get; set; }

      public override void WriteTo(JceOutputStream _os)
      {
         _os.Write(lUid, 0);
         _os.Write(iRole, 1);
         _os.Write(iOnline, 2);
         _os.Write(sNickname, 3);
         _os.Write(sAvatar, 4);
         _os.Write(tUserInfo, 5);
      }
      public override void ReadFrom(JceInputStream _is)
      {
         lUid = _is.Read(lUid, 0, false);
         iRole = _is.Read(iRole, 1, false);
         iOnline = _is.Read(iOnline, 2, false);
         sNickname = _is.Read(sNickname, 3, false);
         sAvatar = _is.Read(sAvatar, 4, false);
         // The typed read makes tag 5 decode as a UserInfo struct rather than a primitive.
         tUserInfo = _is.Read<UserInfo>(tUserInfo, 5, false);
      }
      public override void Display(StringBuilder _os, int _level)
      {
         JceDisplayer _ds = new JceDisplayer(_os, _level);
         _ds.Display(lUid, "lUid");
         _ds.Display(iRole, "iRole");
         _ds.Display(iOnline, "iOnline");
         _ds.Display(sNickname, "sNickname");
         _ds.Display(sAvatar, "sAvatar");
         _ds.Display(tUserInfo, "tUserInfo");
      }
   }
}
