using System.Collections.Generic;
using System.Collections.ObjectModel;
using UICore;

namespace Voco.Models
{
    /// <summary>
    /// The messages of a chat. vTextMsg (oldest first, as shown) and MapTextMsg (by server message
    /// id) hold the same messages; a message the user sends is in vTextMsg at once and in
    /// MapTextMsg once the server gave it an id. Changed on the UI thread only.
    /// </summary>
    public class TMsgList : ViewModelBase
    {
        private ObservableCollection<TRoomMsg> _vTextMsg = new ObservableCollection<TRoomMsg>();
        public ObservableCollection<TRoomMsg> vTextMsg
        {
            get => _vTextMsg;
            set => SetProperty(ref _vTextMsg, value);
        }
        public Dictionary<long, TRoomMsg> MapTextMsg { get; } = new Dictionary<long, TRoomMsg>();

        /// <summary>
        /// A message at the end.
        /// </summary>
        protected TRoomMsg Append(TRoomMsg msg)
        {
            MapTextMsg.Add(msg.lMsgId, msg);
            vTextMsg.Add(msg);
            return msg;
        }

        /// <summary>
        /// A page (oldest first) above the messages shown, without those already held; messages
        /// pushed before the page came keep their place after it. Returns how many were put in.
        /// </summary>
        protected int InsertPage(List<TRoomMsg> vPage)
        {
            int count = 0;
            foreach (TRoomMsg msg in vPage)
            {
                if (MapTextMsg.ContainsKey(msg.lMsgId))
                    continue;
                MapTextMsg.Add(msg.lMsgId, msg);
                vTextMsg.Insert(count++, msg);
            }
            return count;
        }

        public void RemoveMsg(TRoomMsg msg)
        {
            try
            {
                if (msg == null)
                    return;
                vTextMsg.Remove(msg);
                if (MapTextMsg.TryGetValue(msg.lMsgId, out TRoomMsg held) && held == msg)
                    MapTextMsg.Remove(msg.lMsgId);
            }
            catch { }
        }
    }
}
