// Stand-in for the Unity engine's Java bridge: no Android device here, so each call is logged and gives a
// default value, or a further stand-in object where a Java object is expected.
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string what;

		public AndroidJavaObject(string className, params object[] args) : this(className, "new", args) { }

		internal AndroidJavaObject(string what, string call, object[] args)
		{
			this.what = what;
			if (call != null) Log(call, args);
		}

		void Log(string call, object[] args)
		{
			Debug.Log("Android: " + what + "." + call + "(" + string.Join(", ", args.Select(a => a == null ? "null" : a.ToString())) + ")");
		}

		T Answer<T>(string call, object[] args)
		{
			Log(call, args);
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(what + "." + call + "()", null, null);
			return default(T);
		}

		public void Call(string methodName, params object[] args) { Log(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }
		public T Get<T>(string fieldName) { return Answer<T>(fieldName, new object[0]); }
		public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName, new object[0]); }

		public override string ToString() { return what; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, null, null) { }
	}
}
