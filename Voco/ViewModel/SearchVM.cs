using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LORREVIA;
using UICore;
using Voco.Pages.Title.Search.Model;

namespace Voco.ViewModel
{
    /// <summary>
    /// The title bar search: rooms whose name holds the text (AssociateSearchResult shows them;
    /// a click enters the room and clears the box through SetSearchBoxContentAct).
    /// </summary>
    public class SearchVM : ViewModelBase
    {
        public MainVM mainVM { get; set; }

        public Action<string> SetSearchBoxContentAct { get; set; }

        public ObservableCollection<ColorTextModel> vSearchResult { get; } = new ObservableCollection<ColorTextModel>();

        private string sSearch = "";

        /// <summary>
        /// Asks the server for the rooms of any label; an empty text clears the list, and a reply
        /// to an older text is dropped.
        /// </summary>
        public void SearchRoom(string sText)
        {
            try
            {
                sSearch = sText ?? "";
                vSearchResult.Clear();
                if (sSearch.Trim().Length == 0)
                    return;
                string sAsked = sSearch;
                mainVM.NetworkServer.SearchRoom(sAsked, 0, (SearchRoomRsp rsp) =>
                {
                    if (rsp?.vRoom == null)
                        return;
                    List<ColorTextModel> vList = rsp.vRoom.Where(x => x?.tBaseInfo != null).Select(x => new ColorTextModel() { RoomInfo = x }).ToList();
                    IMVM.InvokeOnUI(() =>
                    {
                        if (sAsked != sSearch)
                            return;
                        vSearchResult.Clear();
                        foreach (ColorTextModel model in vList)
                        {
                            vSearchResult.Add(model);
                        }
                    });
                });
            }
            catch { }
        }
    }
}
