/*
 * Describes a create or delete operation on a named script object, plus whether it succeeded, as a
 * Jce struct with tags 0 to 2. The two static factories fill in the operation and the name.
 */
using EvneVik.WebView.Rpc;
using Wup.Jce;

namespace EvneVik.WebView.Args
{
	/// <summary>
	/// 脚本对象操作参数
	/// </summary>
	public class ScriptObjectOperateArgs : JceStruct
	{
		public bool IsCreateObject { get; set; }

		public string ObjectName { get; set; }

		public bool OperateSuccess { get; set; }


		public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(IsCreateObject, 0);
			_os.Write(ObjectName, 1, false);
			_os.Write(OperateSuccess, 2);
		}

		public override void ReadFrom(JceInputStream _is)
		{
			// All three fields are read as required, at the tags WriteTo used.
			IsCreateObject = _is.Read(IsCreateObject, 0, true);
			ObjectName = _is.Read(ObjectName, 1, true);
			OperateSuccess = _is.Read(OperateSuccess, 2, true);
		}

		/// <summary>
		/// 新建脚本对象参数
		/// </summary>
		/// <param name="objectName">脚本对象名称</param>
		public static ScriptObjectOperateArgs CreateObject(string objectName)
		{
			// OperateSuccess is not set here, so it stays false until the result is filled in.
			return new ScriptObjectOperateArgs
			{
				IsCreateObject = true,
				ObjectName = objectName
			};
		}

		/// <summary>
		/// 删除脚本对象参数
		/// </summary>
		/// <param name="objectName">脚本对象名称</param>
		public static ScriptObjectOperateArgs DeleteObject(string objectName)
		{
			// This differs from CreateObject only in IsCreateObject being false. OperateSuccess
			// again starts false.
			return new ScriptObjectOperateArgs
			{
				IsCreateObject = false,
				ObjectName = objectName
			};
		}
	}
}
