/*
 * Holds a room's descriptive and owner data and serializes it as eleven JCE tags, 0 through 10.
 * WriteTo, ReadFrom and Display walk the properties in the same tag order, so a new property needs
 * one new tag number in all three methods. Each read passes the property's current value and
 * false, which treats the tag as not required. String properties start empty and numbers start at
 * 0. The nested label has no initializer.
 */
using System.Text;

using Wup.Jce;

namespace LORREVIA
{
   public sealed class RoomBaseInfo : JceStruct 
   {
      private long _lRoomId = 0L;
      public long lRoomId { 
         get{ return _lRoomId;}
         set{_lRoomId = value;}
      }

      private string _sRoomName = "";
      public string sRoomName { 
         get{ return _sRoomName;}
         set{_sRoomName = value;}
      }

      private string _sRoomImage = "";
      public string sRoomImage { 
         get{ return _sRoomImage;}
         set{_sRoomImage = value;}
      }

      private int _iAccessType = 0;
      public int iAccessType { 
         get{ return _iAccessType;}
         set{_iAccessType = value;}
      }

      private long _lDefaultChannelId = 0L;
      public long lDefaultChannelId { 
         get{ return _lDefaultChannelId;}
         set{_lDefaultChannelId = value;}
      }

      private string _sBackgroundImage = "";
      public string sBackgroundImage { 
         get{ return _sBackgroundImage;}
         set{_sBackgroundImage = value;}
      }

      private string _sDesc = "";
      public string sDesc { 
         get{ return _sDesc;}
         set{_sDesc = value;}
      }

      /// <summary>
      /// Unlike the string fields, which start empty, tLabel has no initializer, so it is null
      /// until assigned or read. It is encoded as a nested struct under tag 7.
      /// </summary>
      public RoomLabel tLabel { get; set; }

      private string _sOwnerNickname = "";
      public string sOwnerNickname { 
         get{ return _sOwnerNickname;}
         set{_sOwnerNickname = value;}
      }

      private string _sOwnerAvatar = "";
      public string sOwnerAvatar { 
         get{ return _sOwnerAvatar;}
         set{_sOwnerAvatar = value;}
      }

      private long _lOwnerUid = 0L;
      public long lOwnerUid { 
         get{ return _lOwnerUid;}
         set{_lOwnerUid = value;}
      }

      /// <summary>
      /// The tag numbers are the wire contract, because the reader matches values by number and not
      /// by position. Renumbering any of 0 to 10 breaks decoding of data written with the old
      /// numbers.
      /// </summary>
      public override void WriteTo(JceOutputStream _os)
      {
         _os.Write(lRoomId, 0);
         _os.Write(sRoomName, 1);
         _os.Write(sRoomImage, 2);
         _os.Write(iAccessType, 3);
         _os.Write(lDefaultChannelId, 4);
         _os.Write(sBackgroundImage, 5);
         _os.Write(sDesc, 6);
         _os.Write(tLabel, 7);
         _os.Write(sOwnerNickname, 8);
         _os.Write(sOwnerAvatar, 9);
         _os.Write(lOwnerUid, 10);
      }
      public override void ReadFrom(JceInputStream _is)
      {
         lRoomId = _is.Read(lRoomId, 0, false);
         sRoomName = _is.Read(sRoomName, 1, false);
         sRoomImage = _is.Read(sRoomImage, 2, false);
         iAccessType = _is.Read(iAccessType, 3, false);
         lDefaultChannelId = _is.Read(lDefaultChannelId, 4, false);
         sBackgroundImage = _is.Read(sBackgroundImage, 5, false);
         sDesc = _is.Read(sDesc, 6, false);
         // The generic Read names RoomLabel as the nested type to decode for tag 7, which the
         // plain overloads used for strings and numbers can't express.
         tLabel = _is.Read<RoomLabel>(tLabel, 7, false);
         sOwnerNickname = _is.Read(sOwnerNickname, 8, false);
         sOwnerAvatar = _is.Read(sOwnerAvatar, 9, false);
         lOwnerUid = _is.Read(lOwnerUid, 10, false);
      }
      /// <summary>
      /// Display prints fields in tag order at the indent level the caller passes, which makes
      /// dumps line up with the encoded layout.
      /// </summary>
      public override void Display(StringBuilder _os, int _level)
      {
         JceDisplayer _ds = new JceDisplayer(_os, _level);
         _ds.Display(lRoomId, "lRoomId");
         _ds.Display(sRoomName, "sRoomName");
         _ds.Display(sRoomImage, "sRoomImage");
         _ds.Display(iAccessType, "iAccessType");
         _ds.Display(lDefaultChannelId, "lDefaultChannelId");
         _ds.Display(sBackgroundImage, "sBackgroundImage");
         _ds.Display(sDesc, "sDesc");
         _ds.Display(tLabel, "tLabel");
         _ds.Display(sOwnerNickname, "sOwnerNickname");
         _ds.Display(sOwnerAvatar, "sOwnerAvatar");
         _ds.Display(lOwnerUid, "lOwnerUid");
      }
   }
}
