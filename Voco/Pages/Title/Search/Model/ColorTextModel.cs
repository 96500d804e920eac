namespace Voco.Pages.Title.Search.Model
{
    /// <summary>
    /// One room found by the title bar search (AssociateSearchResult's row).
    /// </summary>
    public class ColorTextModel
    {
        public LORREVIA.RoomDetailInfo RoomInfo { get; set; }
    }
}
