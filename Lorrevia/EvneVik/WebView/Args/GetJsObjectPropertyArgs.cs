/*
 * Carries a property query on a named script object, together with its answer, through the typed
 * writer and reader. Each field goes out as a type code followed by its value, and the reader
 * consumes the fields in the same order.
 */
using EvneVik.WebView.Jce;
using EvneVik.WebView.Js;
using Wup.Jce;

namespace EvneVik.WebView.Args
{
	/// <summary>
	/// 获取js对象属性参数
	/// </summary>
	public class GetJsObjectPropertyArgs : EventMessageArgs
	{
		public string ObjectName { get; set; }

		public string PropertyName { get; set; }

		public JsObjectPropertyInfo PropertyInfo { get; set; } = new JsObjectPropertyInfo();


		public override void WriteTo(JceOutputStream outputStream)
		{
			// The writer starts at tag 0. A non-null value takes two tags and null takes one. For
			// example, with both names set and a null value: ObjectName uses tags 0-1,
			// PropertyName 2-3, the type 4-5 and the value tag 6.
			var typedOutputStream = new JceTypedWriter(outputStream);
			typedOutputStream.Next(ObjectName);
			typedOutputStream.Next(PropertyName);
			// The enum is cast to int so that it is written as a Number entry.
			typedOutputStream.Next((int)PropertyInfo.PropertyType);
			typedOutputStream.Next(PropertyInfo.PropertyValue);
		}

		public override void ReadFrom(JceInputStream inputStream)
		{
			var typedInputStream = new JceTypedReader(inputStream);
			ObjectName = (string)typedInputStream.Next();
			PropertyName = (string)typedInputStream.Next();
			// The Number entry comes back as a boxed int and is cast back to the enum.
			PropertyInfo.PropertyType = (JsObjectPropertyType)typedInputStream.Next();
			PropertyInfo.PropertyValue = typedInputStream.Next();
		}
	}
}
