/*
 * Writes values into one Jce stream as type-code and payload pairs on consecutive tags. It is the
 * counterpart of JceTypedReader, so the two must agree on codes, tag order and starting tag.
 * Values are dispatched by runtime type, and anything that is not null, int, string, bool or
 * JsFunction is sent as JSON text. GetBytes returns everything the underlying stream holds.
 */
using Newtonsoft.Json;
using EvneVik.WebView.Enums;
using EvneVik.WebView.Js;
using EvneVik.WebView.Util;
using Wup.Jce;

namespace EvneVik.WebView.Jce
{
	/// <summary>
	/// 带类型的jce输出流
	/// </summary>
	public class JceTypedWriter
	{
		/// <summary>
		/// This is the next free tag. Each type code and each payload takes one tag.
		/// </summary>
		private int _mIndex;

		private readonly JceOutputStream _mOutputStream;

		public JceTypedWriter(JceOutputStream outputStream, int index = 0)
		{
			_mOutputStream = outputStream;
			_mIndex = index;
		}

		/// <summary>
		/// 写入基本类型
		/// </summary>
		/// <param name="obj">数据实体</param>
		public void Next(object obj)
		{
			// Cases are tested in order, so null is caught before the type tests. Numeric types
			// other than int, such as long or double, fall through to the JSON branch rather than
			// Number.
			switch (obj)
			{
				case null:
					// Null writes only the type code, taking one tag, which matches the reader's
					// Null case.
					_mOutputStream.Write((int)JsExecuteRetType.Null, _mIndex++);
					break;
				case int intValue:
					_mOutputStream.Write((int)JsExecuteRetType.Number, _mIndex++);
					_mOutputStream.Write(intValue, _mIndex++);
					break;
				case string stringValue:
					_mOutputStream.Write((int)JsExecuteRetType.String, _mIndex++);
					_mOutputStream.Write(stringValue, _mIndex++, false);
					break;
				case bool boolValue:
					_mOutputStream.Write((int)JsExecuteRetType.Boolean, _mIndex++);
					_mOutputStream.Write(boolValue, _mIndex++);
					break;
				case JsFunction function:
					_mOutputStream.Write((int)JsExecuteRetType.JsFunction, _mIndex++);
					_mOutputStream.Write(function.InternalFunctionId, _mIndex++);
					break;
				default:
					_mOutputStream.Write((int)JsExecuteRetType.JsonObject, _mIndex++);
					// The value is serialized to compact JSON, and the reader turns it back into a
					// JToken-based object rather than the original type.
					_mOutputStream.Write(JsonConvert.SerializeObject(obj, Formatting.None, WebViewJson.Settings), _mIndex++, false);
					break;
			}
		}

		/// <summary>
		/// 写入集合数据
		/// </summary>
		/// <param name="objects">集合元素</param>
		public void WriteAll(object[] objects)
		{
			// The Array code is written before the null check, so a null array still reads back as
			// an empty array, not null.
			_mOutputStream.Write((int)JsExecuteRetType.Array, _mIndex++);

			if (null == objects)
			{
				_mOutputStream.Write(0, _mIndex++);

				return;
			}

			_mOutputStream.Write(objects.Length, _mIndex++);
			// Elements are written one by one through Next. Nested arrays therefore become JSON
			// text unless written with WriteAll.
			foreach (var item in objects) Next(item);
		}

		/// <summary>
		/// 获取当前输出流字节数据
		/// </summary>
		public byte[] GetBytes()
		{
			// The bytes include anything written to the stream before this writer was created.
			return _mOutputStream.toByteArray();
		}
	}
}
