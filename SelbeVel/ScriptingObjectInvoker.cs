/*
 * Keeps a registry of host objects, keyed by name and exposed to script, and dispatches script
 * calls to them by reflection. Registration hands the current JavascriptObjectHost to
 * JavascriptObject instances. Invoke finds the object and its public method, converts the script
 * arguments to the parameter types, and stores the return value or exception message on the
 * RpcCall. GetPropertyInfo classifies a member name by checking properties first, then methods,
 * then fields. The registry is guarded by locking on the dictionary. Invoke also locks the target
 * object, so two Invoke calls on the same object never run its methods at the same time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using SelbeVel.JS;
using SelbeVel.Util;
using EvneVik.WebView.Js;

namespace SelbeVel
{
	/// <summary>
	/// 脚本对象调用器
	/// </summary>
	public class ScriptingObjectInvoker
	{
		/// <summary>
		/// 暴露给JS调用的对象列表
		/// </summary>
		private readonly IDictionary<string, StatedScriptingObject> _scriptingObjects =
			new Dictionary<string, StatedScriptingObject>();

		/// <summary>
		/// JavaScript对象主机接口
		/// </summary>
		public IJavascriptObjectHost JavascriptObjectHost { get; set; } = null;

		/// <summary>
		/// 新建脚本对象
		/// </summary>
		/// <param name="objectName">脚本中对象名称</param>
		/// <param name="scriptObject">脚本对象实体</param>
		/// <returns>对象封装实体</returns>
		public StatedScriptingObject CreateScriptObject(string objectName, object scriptObject)
		{
			lock (_scriptingObjects)
			{
				// The host is attached before the name check, so a replacement object also
				// receives it. The host value is taken at this moment; setting
				// JavascriptObjectHost later does not reach objects already registered.
				ConnectScriptObject(scriptObject);

				// Re-registering a name swaps the object but keeps the existing wrapper and its
				// IsConnected state. A name that is already connected is therefore not returned by
				// GetUnConnectedObjects again.
				if (_scriptingObjects.ContainsKey(objectName))
				{
					var existedScriptObject = _scriptingObjects[objectName];
					existedScriptObject.Object = scriptObject;
					return existedScriptObject;

				}

				// New entries start unconnected, which is how GetUnConnectedObjects finds them.
				var statedScriptingObject = new StatedScriptingObject
				{
					Name = objectName,
					Object = scriptObject,
					IsConnected = false
				};
				_scriptingObjects.Add(objectName, statedScriptingObject);
				return statedScriptingObject;
			}
		}

		private void ConnectScriptObject(object scriptObject)
		{
			if (scriptObject is JavascriptObject javascriptObject)
				javascriptObject.SetScriptHost(JavascriptObjectHost);
		}

		/// <summary>
		/// 删除脚本对象
		/// </summary>
		/// <param name="objectName">脚本对象名</param>
		/// <returns>删除结果：true-成功，false-失败</returns>
		public bool DeleteScriptObject(string objectName)
		{
			lock (_scriptingObjects)
			{
				// An unknown name returns false and leaves the registry unchanged.
				if (!_scriptingObjects.ContainsKey(objectName)) return false;

				_scriptingObjects.Remove(objectName);
				return true;
			}
		}

		/// <summary>
		/// 执行函数调用
		/// </summary>
		/// <param name="rpcCall">函数调用实体</param>
		public void Invoke(RpcCall rpcCall)
		{
			// 获取rpc对象
			var item = GetScriptObject(rpcCall.Caller);
			// An unknown caller returns silently, leaving RetValue and Exception unset on the
			// call.
			if (null == item) return;

			try
			{
				// 获取映射的函数
				var function = GetScriptMethod(item.GetType(), rpcCall.Name);
				// Lookup is by name alone; an overloaded name makes GetMethod throw
				// AmbiguousMatchException, which is reported as the call's exception below.
				if (null == function) return;

				// 尝试获取参数对应关系
				var args = TranslateParameters(function.GetParameters(), rpcCall.Args);

				// Arguments are converted before the lock is taken. Only the reflective call
				// itself runs under the lock on the target object.
				lock (item)
				{
					var rs = function.Invoke(item, args);
					// Void methods leave RetValue untouched. For all other methods the result is
					// stored, even when it is null.
					if (null != function.ReturnParameter && function.ReturnParameter.ParameterType != typeof(void))
						rpcCall.RetValue = rs;
				}
			}
			catch (Exception e)
			{
				// Exceptions thrown inside the target method arrive wrapped in a
				// TargetInvocationException. The script therefore receives that wrapper's generic
				// message, and the inner details appear only in the log.
				rpcCall.Exception = e.Message;
				Logging.Exception($"Invoke javascript Function Failed! fun=>{rpcCall}, exception=>{e}");
			}
		}

		/// <summary>
		/// 获取脚本对象上可供调用的函数（不包含System.Object自带的函数）
		/// </summary>
		/// <param name="objectType">脚本对象类型</param>
		/// <param name="methodName">函数名</param>
		private static MethodInfo GetScriptMethod(Type objectType, string methodName)
		{
			// Type.GetMethod(string) matches public instance and static methods, and the match is
			// case-sensitive.
			var method = objectType.GetMethod(methodName);
			// Methods declared on System.Object, such as GetHashCode, are refused. A type's own
			// override counts as declared on that type and is allowed.
			if (null == method || method.DeclaringType == typeof(object)) return null;

			return method;
		}

		/// <summary>
		/// 翻译脚本参数为C#参数
		/// </summary>
		/// <param name="parameterInfos">目标函数的参数信息</param>
		/// <param name="jsArgs">脚本传入的参数</param>
		private static object[] TranslateParameters(IList<ParameterInfo> parameterInfos, IList<object> jsArgs)
		{
			// Counts must match exactly, so optional parameters are not filled in. For example,
			// calling a two-parameter method with one argument throws here, and Invoke reports the
			// error.
			if (parameterInfos.Count != jsArgs.Count)
			{
				throw new InvalidCastException($"Parameter Count Invalid! Needed=>{parameterInfos.Count}, Given=>{jsArgs.Count}");
			}

			var argsList = new System.Collections.ArrayList();

			for (var index = 0; index < parameterInfos.Count; index++)
			{
				var parameterInfo = parameterInfos[index];
				var arg = jsArgs[index];

				// A null argument is passed through unchanged, whatever the parameter type.
				if (arg == null)
				{
					argsList.Add(null);
					continue;
				}

				if (parameterInfo.ParameterType == typeof(string))
				{
					// String parameters take ToString without any JSON step. A numeric argument 5
					// therefore becomes "5", not a quoted JSON string.
					argsList.Add(arg.ToString());
				}
				else
				{
					// Other parameters go through a JSON round trip: the argument is serialized
					// with UiComponentJson settings and then deserialized to the parameter type
					// with default settings. For example, an int 3 bound to a double parameter
					// becomes 3.0.
					var targetObject = JsonConvert.DeserializeObject(JsonConvert.SerializeObject(arg, Formatting.None, UiComponentJson.Settings),
						parameterInfo.ParameterType);
					argsList.Add(targetObject);
				}
			}

			return argsList.ToArray();
		}

		/// <summary>
		/// 获取对应名称的脚本对象
		/// </summary>
		/// <param name="objectName">脚本中对象名</param>
		/// <returns>脚本对象</returns>
		public object GetScriptObject(string objectName)
		{
			// This returns the wrapped object, not the StatedScriptingObject wrapper.
			lock (_scriptingObjects)
				return _scriptingObjects.ContainsKey(objectName) ? _scriptingObjects[objectName].Object : null;
		}

		/// <summary>
		/// 获取所有未连接的脚本对象
		/// </summary>
		public IList<StatedScriptingObject> GetUnConnectedObjects()
		{
			// The list is built inside the lock and is a snapshot of the registry. The wrappers in
			// it are still the shared instances, however.
			lock (_scriptingObjects)
				return _scriptingObjects
					.Where(statedScriptingObject => !statedScriptingObject.Value.IsConnected)
					.Select(statedScriptingObject => statedScriptingObject.Value).ToList();
		}

		/// <summary>
		/// 获取对象属性状态值及类型
		/// </summary>
		/// <param name="objectName">脚本对象名</param>
		/// <param name="propertyName">属性名</param>
		public JsObjectPropertyInfo GetPropertyInfo(string objectName, string propertyName)
		{
			var scriptingObject = GetScriptObject(objectName);
			// An unknown object name reports UndefinedProperty and does not log.
			if (null == scriptingObject) return JsObjectPropertyInfo.UndefinedProperty;

			var objectType = scriptingObject.GetType();

			// Properties win over methods and fields that share the name. The property's getter
			// runs on every query.
			var property = objectType.GetProperty(propertyName);
			if (null != property) return JsObjectPropertyInfo.OfProperty(property.GetValue(scriptingObject));

			MethodInfo method;
			try
			{
				method = GetScriptMethod(objectType, propertyName);
			}
			catch (AmbiguousMatchException)
			{
				// An overloaded name is still a function; calling it reports the ambiguity as
				// the call's exception.
				return JsObjectPropertyInfo.OfFunction(propertyName);
			}
			// Because the lookup is case-sensitive, method.Name is the same text as propertyName.
			if (method != null) return JsObjectPropertyInfo.OfFunction(method.Name);

			var propertyField = objectType.GetField(propertyName);
			if (propertyField != null) return JsObjectPropertyInfo.OfField(propertyField.GetValue(scriptingObject));

			// A name that is not a property, method or field is logged as an error and reported as
			// undefined.
			Logging.Error("unimplemented property query. property=>" + objectName + "." + propertyName);
			return JsObjectPropertyInfo.UndefinedProperty;
		}

		/// <summary>
		/// 已经暴露给javascript的对象
		/// </summary>
		public class StatedScriptingObject
		{
			public string Name { get; set; }

			public object Object { get; set; }

			public bool IsConnected { get; set; }

			/// <summary>
			/// The setter is wrapped in a lock on the wrapper itself, which is separate from the
			/// registry lock.
			/// </summary>
			public void UpdateState(bool isConnected)
			{
				lock (this)
				{
					IsConnected = isConnected;
				}
			}
		}
	}
}
