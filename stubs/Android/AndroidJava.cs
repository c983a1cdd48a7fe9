// Stand-in for Unity's Android Java bridge (AndroidJavaObject/AndroidJavaClass; no device here): a
// plain device on which no package is installed unless the setting DEVICE_PACKAGES (comma-separated
// package names) lists some. The sign-check plug-in's CheckLuckyPatcher(package) answers from that
// list; every other call answers a neutral value (default, or a blank Java object).
using System;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		static bool Installed(string package)
		{
			string list = Environment.GetEnvironmentVariable("DEVICE_PACKAGES") ?? string.Empty;
			return list.Split(',').Select(p => p.Trim()).Contains(package);
		}

		static T Neutral<T>(string name)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name);
			return default(T);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			if (methodName == "CheckLuckyPatcher" && typeof(T) == typeof(bool) && args.Length == 1)
				return (T)(object)Installed(args[0] as string);
			return Neutral<T>(methodName);
		}

		public void Call(string methodName, params object[] args) { }
		public T Get<T>(string fieldName) { return Neutral<T>(fieldName); }
		public T GetStatic<T>(string fieldName) { return Neutral<T>(fieldName); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
