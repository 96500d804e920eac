namespace EvneVik.WebView.Js
{
	/// <summary>
	/// js对象属性信息
	/// </summary>
	public class JsObjectPropertyInfo
	{
		public JsObjectPropertyType PropertyType { get; set; }

		/// <summary>
		/// The value of a field or property; the name of a function.
		/// </summary>
		public object PropertyValue { get; set; }

		/// <summary>
		/// A new instance each time, since readers fill the one they hold.
		/// </summary>
		public static JsObjectPropertyInfo UndefinedProperty => new JsObjectPropertyInfo();

		public static JsObjectPropertyInfo OfProperty(object value)
		{
			return new JsObjectPropertyInfo { PropertyType = JsObjectPropertyType.Property, PropertyValue = value };
		}

		public static JsObjectPropertyInfo OfFunction(string functionName)
		{
			return new JsObjectPropertyInfo { PropertyType = JsObjectPropertyType.Function, PropertyValue = functionName };
		}

		public static JsObjectPropertyInfo OfField(object value)
		{
			return new JsObjectPropertyInfo { PropertyType = JsObjectPropertyType.Field, PropertyValue = value };
		}
	}
}
