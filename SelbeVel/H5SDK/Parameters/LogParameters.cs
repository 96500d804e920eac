/*
 * Internal parameter type that adds a msg string to the inherited flags.
 */
namespace SelbeVel.H5SDK.Parameters
{
    class LogParameters : InvokeParameter
    {
        public string msg { get; set; }
    }
}
