/*
 * Data holder for channel values: three long ids, a presenter nick, guard and fan flags with their
 * levels, and a fan name. Numbers and flags default to 0 and false.
 */
namespace SelbeVel.H5SDK.Responses
{
    public class ChannelInfo
    {
        public long tid { get; set; }

        public long sid { get; set; }

        public long pid { get; set; }

        public string presenterNick { get; set; }

        public bool isGuard { get; set; }

        public int guardLevel { get; set; }

        public bool isFans { get; set; }

        public int fansLevel { get; set; }

        public string fansName { get; set; }
    }
}
