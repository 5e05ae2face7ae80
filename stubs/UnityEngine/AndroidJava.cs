// Stand-in for Unity's Java bridge (AndroidJavaObject, AndroidJavaClass): a call by name goes to the
// C# object that AndroidDevice registers for the Java class or object, and fails as on a device
// when there is none.
using System;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message) {}
	}

	public class AndroidJavaObject : IDisposable
	{
		// The stand-in's class, and the object for an instance (null for a class object).
		internal Type type;
		internal object obj;
		internal string className;

		internal AndroidJavaObject(object obj)
		{
			this.obj = obj;
			type = obj.GetType();
			className = type.Name;
		}

		internal AndroidJavaObject() {}

		public void Call(string method, params object[] args)
		{
			Invoke(false, method, args);
		}

		public T Call<T>(string method, params object[] args)
		{
			return Wrap<T>(Invoke(false, method, args));
		}

		public void CallStatic(string method, params object[] args)
		{
			Invoke(true, method, args);
		}

		public T CallStatic<T>(string method, params object[] args)
		{
			return Wrap<T>(Invoke(true, method, args));
		}

		public T GetStatic<T>(string field)
		{
			FieldInfo f = type.GetField(field, BindingFlags.Public | BindingFlags.Static);
			if (f == null)
				throw new AndroidJavaException("java.lang.NoSuchFieldError: " + className + "." + field);
			return Wrap<T>(f.GetValue(null));
		}

		public void Dispose()
		{
			type = null;
			obj = null;
		}

		object Invoke(bool isStatic, string method, object[] args)
		{
			if (type == null)
				throw new AndroidJavaException("call to " + method + " on a disposed " + className);
			object[] javaArgs = new object[args.Length];
			for (int i = 0; i < args.Length; i++)
			{
				AndroidJavaObject o = args[i] as AndroidJavaObject;
				javaArgs[i] = o != null ? o.obj : args[i];
			}
			// A class object's instance methods are java.lang.Class's, so Call on one finds none.
			if (isStatic || obj != null)
			{
				foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance)))
				{
					if (m.Name == method && Fits(m.GetParameters(), javaArgs))
						return m.Invoke(obj, javaArgs);
				}
			}
			throw new AndroidJavaException("java.lang.NoSuchMethodError: " + method + " on " + className);
		}

		// Java matches primitive types exactly: a long parameter takes no int.
		static bool Fits(ParameterInfo[] ps, object[] args)
		{
			if (ps.Length != args.Length)
				return false;
			for (int i = 0; i < ps.Length; i++)
			{
				Type p = ps[i].ParameterType;
				if (args[i] == null ? p.IsValueType : p.IsValueType ? p != args[i].GetType() : !p.IsInstanceOfType(args[i]))
					return false;
			}
			return true;
		}

		static T Wrap<T>(object result)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)(result == null ? null : new AndroidJavaObject(result));
			return (T)result;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
			if (!AndroidDevice.Classes.TryGetValue(className, out type))
				throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
			this.className = className;
		}
	}
}
