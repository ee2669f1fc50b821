namespace AlteRix.PTMUtils.PTMUtilsOutlook
{
	using System;
	using System.Collections;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using System.Runtime.Remoting;
	using System.Runtime.Remoting.Messaging;
	using System.Runtime.Remoting.Proxies;

	/// <summary>
	/// Wraps a late-bound Outlook object in a transparent proxy that implements one of the
	/// interfaces of PTMUtilsOutlook. Every call is passed on by name, and results typed as one
	/// of those interfaces are wrapped in turn. Disposing the proxy releases the object.
	/// </summary>
	public class COMWrapper : RealProxy, IRemotingTypeInfo
	{
		private object _comObject;
		private Type _interfaceType;

		private COMWrapper(object comObject, Type interfaceType) : base(interfaceType)
		{
			_comObject = comObject;
			_interfaceType = interfaceType;
		}

		/// <summary>
		/// Wraps an object in a proxy for the given interface.
		/// </summary>
		public static object Wrap(object comObject, Type interfaceType)
		{
			if (comObject == null)
			{
				throw new ArgumentNullException("comObject");
			}
			return new COMWrapper(comObject, interfaceType).GetTransparentProxy();
		}

		/// <summary>
		/// Creates the object registered under the ProgID of the interface and wraps it.
		/// </summary>
		public static object CreateInstance(Type interfaceType)
		{
			ComProgIdAttribute progId = ComProgIdAttribute.GetAttribute(interfaceType);
			if (progId == null)
			{
				throw new ArgumentException("The interface has no ProgID: " + interfaceType.FullName);
			}
			Type type = GetTypeFromProgID(progId.Value, true);
			return Wrap(Activator.CreateInstance(type), interfaceType);
		}

		/// <summary>
		/// Finds the class registered under a ProgID. Where the runtime has no COM activation,
		/// it is the class of a loaded assembly that carries that ProgId attribute.
		/// </summary>
		public static Type GetTypeFromProgID(string progId, bool throwOnError)
		{
			try
			{
				return Type.GetTypeFromProgID(progId, throwOnError);
			}
			catch (NotImplementedException)
			{
			}
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type type in types)
				{
					if (type == null || !type.IsClass)
					{
						continue;
					}
					object[] attrs = type.GetCustomAttributes(typeof(ProgIdAttribute), false);
					if (attrs.Length != 0 && ((ProgIdAttribute)attrs[0]).Value == progId)
					{
						return type;
					}
				}
			}
			if (throwOnError)
			{
				throw new COMException("No class is registered for " + progId);
			}
			return null;
		}

		public override IMessage Invoke(IMessage msg)
		{
			IMethodCallMessage call = (IMethodCallMessage)msg;
			MethodInfo method = (MethodInfo)call.MethodBase;
			if (method.DeclaringType == typeof(IDisposable))
			{
				if (_comObject != null && Marshal.IsComObject(_comObject))
				{
					Marshal.ReleaseComObject(_comObject);
				}
				_comObject = null;
				return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
			}
			if (_comObject == null)
			{
				return new ReturnMessage(new ObjectDisposedException(_interfaceType.Name), call);
			}

			// A collection is enumerated through the object's own enumerator (for COM, its _NewEnum).
			if (method.DeclaringType == typeof(IEnumerable))
			{
				return new ReturnMessage(((IEnumerable)_comObject).GetEnumerator(), null, 0, call.LogicalCallContext, call);
			}

			string name = method.Name;
			BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod;
			if (method.IsSpecialName && name.StartsWith("get_"))
			{
				name = name.Substring(4);
				flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty;
			}
			else if (method.IsSpecialName && name.StartsWith("set_"))
			{
				name = name.Substring(4);
				flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.SetProperty;
			}

			object result;
			try
			{
				result = _comObject.GetType().InvokeMember(name, flags, null, _comObject, call.Args);
			}
			catch (TargetInvocationException e)
			{
				return new ReturnMessage(e.InnerException, call);
			}
			catch (Exception e)
			{
				return new ReturnMessage(e, call);
			}

			// Results of the interface model come back wrapped; enumerators and plain values as is.
			Type returnType = method.ReturnType;
			if (result != null && returnType.IsInterface && returnType.Assembly == _interfaceType.Assembly)
			{
				result = Wrap(result, returnType);
			}
			return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
		}

		string IRemotingTypeInfo.TypeName
		{
			get { return _interfaceType.FullName; }
			set { }
		}

		bool IRemotingTypeInfo.CanCastTo(Type fromType, object o)
		{
			return fromType.IsAssignableFrom(_interfaceType);
		}
	}
}
