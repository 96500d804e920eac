/*
 * Kinds of value a script run can return, numbered 0 to 6 in order.
 */
namespace EvneVik.WebView.Enums
{
    public enum JsExecuteRetType
    {
        Null, Number, String, Boolean, Array, JsFunction, JsonObject
    }
}
