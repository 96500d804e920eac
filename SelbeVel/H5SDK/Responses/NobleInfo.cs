/*
 * Data holder for noble status and level. The nested channelInfo stays null unless it is assigned,
 * so readers must check it.
 */
namespace SelbeVel.H5SDK.Responses
{
    public class NobleInfo
    {
        public bool isNoble { get; set; }

        public long uid { get; set; }

        public int validDate { get; set; }

        public string nobleName { get; set; }

        public int nobleLevel { get; set; }

        public string nobleNick { get; set; }

        public ChannelInfo channelInfo { get; set; }
    }
}
