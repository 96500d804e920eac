/*
 * Base for invocation parameters, holding three flags that are false unless set; LogParameters and
 * OpenUrlParams add their own fields.
 */
namespace SelbeVel.H5SDK.Parameters
{
    public class InvokeParameter
    {
        public bool usePostMessageByDefault { get; set; }

        public bool useProcolByDefault { get; set; }

        public bool useContextByDefault { get; set; }
    }

}
