/*
 * Internal parameter type that adds a url string to the inherited flags.
 */
namespace SelbeVel.H5SDK.Parameters
{
    class OpenUrlParams : InvokeParameter
    {
        public string url { get; set; }
    }
}
