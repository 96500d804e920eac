/*
 * User data returned to the page: numeric ids, token and ticket strings, profile text, level and
 * experience counters, and a nested NobleInfo. Note that imid is an int while uid is a long, and
 * sex is a string, not EGender.
 */
namespace SelbeVel.H5SDK.Responses
{
    public class UserInfoResponse : InvokeResponse
    {
        public int imid { get; set; }

        public long uid { get; set; }

        public string udbToken { get; set; }

        public string ticketType { get; set; }

        public string avatarUrl { get; set; }

        public string sex { get; set; }

        public string name { get; set;}
                
        public string sign { get; set;}

        /// <summary>
        /// These four counters are independent ints; nothing here checks that userCurrentExp stays
        /// below nextLevelExp.
        /// </summary>
        public int userLevel { get; set; }

        public int userCurrentExp { get; set; }

        public int nextLevelExp { get; set; }

        public int dailyExp { get; set; }

        /// <summary>
        /// Stays null unless it is assigned.
        /// </summary>
        public NobleInfo nobleInfo { get; set; }
    }
}
