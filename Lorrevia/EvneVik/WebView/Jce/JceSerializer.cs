/*
 * Converts Jce structs to and from raw bytes or Base64 text. Writing runs WriteTo into a new
 * output stream, and reading runs ReadFrom over a new input stream on a fresh instance. Failures
 * inside the try blocks are logged rather than thrown. The text methods return an empty string or
 * null on failure, and the byte methods return null. Callers must therefore check for empty or
 * null results instead of catching exceptions.
 */
using System;
using Wup.Jce;

namespace EvneVik.WebView.Jce
{
	/// <summary>
	/// Jce结构体序列化器
	/// </summary>
	public class JceSerializer
	{
		/// <summary>
		/// 将Jce对象转换成字符串
		/// </summary>
		public static string ToString<T>(T obj) where T : JceStruct
		{
			try
			{
				// A null object gives the same empty string as a failure, so callers cannot tell
				// the two apart.
				if (null == obj) return "";

				var outputStream = new JceOutputStream();
				obj.WriteTo(outputStream);

				// Base64 makes the binary Jce output safe to carry as text, and FromString
				// reverses it.
				return Convert.ToBase64String(outputStream.toByteArray());
			}
			catch (Exception e)
			{
				Logging.Exception($"translate object to string failed! obj=>{obj}, exception=>{e}");
			}

			return "";
		}

		/// <summary>
		/// 将字符串还原成Jce对象
		/// </summary>
		public static T FromString<T>(string base64String) where T : JceStruct, new()
		{
			try
			{
				// Null or empty text yields null before any decoding. Invalid Base64 throws, is
				// caught and logged, and also ends in null.
				if (string.IsNullOrEmpty(base64String)) return null;

				var inputStream = new JceInputStream(Convert.FromBase64String(base64String));
				var obj = new T();
				obj.ReadFrom(inputStream);

				return obj;
			}
			catch (Exception e)
			{
				Logging.Exception($"translate string to object failed! data=>{base64String}, exception=>{e}");
			}

			return null;
		}

		/// <summary>
		/// 将字符串还原成Jce对象
		/// </summary>
		public static JceStruct FromString(string base64String, Type jceStructType)
		{
			try
			{
				if (string.IsNullOrEmpty(base64String)) return null;
				// The type must strictly derive from JceStruct; JceStruct itself fails this check.
				// A null type throws here and ends in the catch.
				if (!jceStructType.IsSubclassOf(typeof(JceStruct))) return null;

				var inputStream = new JceInputStream(Convert.FromBase64String(base64String));
				// Activator needs a public parameterless constructor. An abstract type such as
				// EventMessageArgs throws here and is logged.
				var obj = Activator.CreateInstance(jceStructType) as JceStruct;
				obj?.ReadFrom(inputStream);

				return obj;
			}
			catch (Exception e)
			{
				Logging.Exception($"translate string to object by Type failed! data=>{base64String}, exception=>{e}");
			}

			return null;
		}

		/// <summary>
		/// 将Jce对象转换成字节数组
		/// </summary>
		public static byte[] ToBytes<T>(T obj) where T : JceStruct
		{
			// A null object yields an empty array, while a failed write yields null. These are two
			// distinct empty results.
			if (null == obj) return new byte[] { };

			try
			{
				var outputStream = new JceOutputStream();
				obj.WriteTo(outputStream);

				return outputStream.toByteArray();
			}
			catch (Exception e)
			{
				Logging.Exception($"translate object to bytes failed! obj=>{obj}, exception=>{e}");
			}

			return null;
		}

		/// <summary>
		/// 将字节数组还原成Jce对象
		/// </summary>
		public static T FromBytes<T>(byte[] data) where T : JceStruct, new()
		{
			try
			{
				// Null or zero-length input returns null without creating an instance.
				if (null == data || data.Length == 0) return null;

				var inputStream = new JceInputStream(data);
				var obj = new T();
				obj.ReadFrom(inputStream);

				return obj;
			}
			catch (Exception e)
			{
				Logging.Exception($"translate bytes to object failed! data=>{data}, exception=>{e}");
			}

			return null;
		}
	}
}
