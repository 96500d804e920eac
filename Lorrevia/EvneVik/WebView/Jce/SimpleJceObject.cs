/*
 * Wraps a single value of any type at tag 0 so that it can pass through the Jce serializer.
 * Reading is not required. A read that throws is logged, and Object then keeps the value it had
 * before.
 */
using System;
using Wup.Jce;

namespace EvneVik.WebView.Jce
{
	/// <summary>
	/// Jce简单类结构
	/// </summary>
	/// <typeparam name="T">包装的数据类型</typeparam>
	public class SimpleJceObject<T> : JceStruct
	{
		public T Object { get; set; }

		public override void WriteTo(JceOutputStream outputStream)
		{
			outputStream.Write(Object, 0);
		}

		public override void ReadFrom(JceInputStream inputStream)
		{
			try
			{
				// The current Object is passed as the default value for the read, and the required
				// flag is false.
				Object = inputStream.Read(Object, 0, false);
			}
			catch (Exception e)
			{
				Logging.Exception($"Read Simple Jce From Stream Failed! exception=>{e}");
			}
		}

		public static SimpleJceObject<T> New(T obj)
		{
			// This shortcut builds a wrapper that is ready for JceSerializer.ToBytes or ToString.
			return new SimpleJceObject<T>
			{
				Object = obj
			};
		}
	}
}
