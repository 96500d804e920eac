/*
 * How a script object member is exposed; Undefined is 0, the default value.
 */
namespace EvneVik.WebView.Js
{
    public enum JsObjectPropertyType
    {
        Undefined, 
        Field,      
        Property,   
        Function,   
    }
}
