using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using EvneVik.WebView.Args;
using EvneVik.WebView.Jce;
using EvneVik.WebView.Util;
using Wup.Jce;

namespace EvneVik.WebView.Js
{
	/// <summary>
	/// 跨进程js函数调用: a page calling a host object's method (Caller and Name), or the host
	/// calling a page function by name or by a held JsFunction's id.
	/// </summary>
	public class RpcCall : EventMessageArgs
	{
		public enum CallType
		{
			ByName = 0,
			ByIndex = 1,
		}

		public CallType Type { get; set; }

		/// <summary>
		/// The script object the page called; empty for calls into the page.
		/// </summary>
		public string Caller { get; set; }

		/// <summary>
		/// The function name, or for ByIndex the JsFunction id as text.
		/// </summary>
		public string Name { get; set; }

		public IList<object> Args { get; set; }

		public object RetValue { get; set; }

		public string Exception { get; set; }


		/// <summary>
		/// Typed values in this order; the reader must read them in the same order.
		/// </summary>
		public override void WriteTo(JceOutputStream outputStream)
		{
			var typedOutputStream = new JceTypedWriter(outputStream);
			typedOutputStream.Next((int)Type);
			typedOutputStream.Next(Caller);
			typedOutputStream.Next(Name);
			typedOutputStream.WriteAll(Args?.ToArray());
			typedOutputStream.Next(RetValue);
			typedOutputStream.Next(Exception);
		}

		public override void ReadFrom(JceInputStream inputStream)
		{
			var typedInputStream = new JceTypedReader(inputStream);
			Type = (CallType)typedInputStream.Next();
			Caller = (string)typedInputStream.Next();
			Name = (string)typedInputStream.Next();
			Args = (object[])typedInputStream.Next();
			RetValue = typedInputStream.Next();
			Exception = (string)typedInputStream.Next();
		}

		/// <summary>
		/// The script that calls the function by name with the arguments as JSON and returns its value
		/// (wkeRunJSW runs the script as a function body).
		/// </summary>
		public string GetFunctionCode()
		{
			var args = (Args ?? new object[] { }).Select(arg => JsonConvert.SerializeObject(arg, Formatting.None, WebViewJson.Settings));
			var name = string.IsNullOrEmpty(Caller) ? Name : Caller + "." + Name;

			return $"return {name}({string.Join(",", args)});";
		}

		public override string ToString()
		{
			return $"type={Type}, caller={Caller}, name={Name}, args={Args?.Count ?? 0}";
		}
	}
}
