/*
 * Reads a sequence of self-typed values from one Jce stream. Each value is a type code at one tag
 * followed by its payload at the next. A single tag counter advances with every read, so the
 * reader must start at the tag the writer began with, and values must be pulled in the order they
 * were written. Arrays nest by reading a count and then that many further typed values.
 */
using System;
using System.Collections;
using Newtonsoft.Json;
using EvneVik.WebView.Enums;
using EvneVik.WebView.Js;
using Wup.Jce;

namespace EvneVik.WebView.Jce
{
	/// <summary>
	/// 带类型的jce输入流
	/// </summary>
	public class JceTypedReader
	{
		/// <summary>
		/// This is the next tag to read. Every type code and payload read moves it on by one.
		/// </summary>
		private int _mIndex;

		private readonly JceInputStream _mInputStream;

		public JceTypedReader(JceInputStream inputStream, int index = 0)
		{
			_mInputStream = inputStream;
			_mIndex = index;
		}

		/// <summary>
		/// 读取下一个元素
		/// </summary>
		public object Next()
		{
			var type = 0;
			// The type code is read first and is required, so reading past the last written value
			// fails here.
			type = _mInputStream.Read(type, _mIndex++, true);

			switch ((JsExecuteRetType)type)
			{
				case JsExecuteRetType.Number:
					int intNumber = 0;
					// Number payloads are read as int, which matches the only numeric type the
					// writer tags as Number.
					return _mInputStream.Read(intNumber, _mIndex++, true);

				case JsExecuteRetType.Boolean:
					var boolValue = false;
					return _mInputStream.Read(boolValue, _mIndex++, true);

				case JsExecuteRetType.String:
					var stringValue = "";
					return _mInputStream.Read(stringValue, _mIndex++, true);

				case JsExecuteRetType.Null:
					// Null has no payload, so only the type tag is consumed.
					return null;

				case JsExecuteRetType.Array:
					// Arrays are written as the Array code, then the count, then each element. For
					// [1, "a"] starting at tag 0, that is tag 0 Array, 1 the count 2, 2 Number, 3
					// the value 1, 4 String and 5 "a".
					return ReadAll();

				case JsExecuteRetType.JsonObject:
					var jsonString = "";
					jsonString = _mInputStream.Read(jsonString, _mIndex++, true);
					// Newtonsoft's untyped DeserializeObject returns JSON objects and arrays as
					// JToken instances, not the original CLR types.
					return JsonConvert.DeserializeObject(jsonString);

				case JsExecuteRetType.JsFunction:
					var function = new JsFunction();
					function.InternalFunctionId = _mInputStream.Read(function.InternalFunctionId, _mIndex++, true);
					return function;
			}

			// An unrecognised type code yields null and advances past the type tag only.
			return null;
		}

		/// <summary>
		/// 读取指定长度的数据
		/// </summary>
		/// <param name="count">读取的元素个数</param>
		public object[] Read(int count)
		{
			var dataList = new ArrayList();
			// Each element goes through Next, so nested arrays and functions are decoded
			// recursively.
			for (var index = 0; index < count; index++) dataList.Add(Next());

			return dataList.ToArray();
		}


		/// <summary>
		/// 读取集合
		/// </summary>
		public object[] ReadAll()
		{
			try
			{
				var dataCount = 0;
				// A count of zero or less gives an empty array. If reading fails, the error is
				// logged and null is returned, but the tag counter has already moved past the
				// count.
				dataCount = _mInputStream.Read(dataCount, _mIndex++, true);

				return dataCount > 0 ? Read(dataCount) : new object[] { };
			}
			catch (Exception e)
			{
				Logging.Exception($"Read All Typed Jce Structure Failed! exception=>{e}");
			}

			return null;
		}
	}
}
