namespace Voco.Models
{
    /// <summary>
    /// What a collected message holds (FavoriteItem.iFavType), as the message types (TMsgType).
    /// </summary>
    public enum FavType
    {
        Text = TMsgType.Text,
        Image = TMsgType.TextImg,
        Video = TMsgType.TextVideo,
    }
}
