// Stand-in for UnityEngine's AndroidJavaClass and AndroidJavaObject (Unity is not on this machine, and there is no
// Java side): a call on a Java class is printed, and a Java object read from one is an empty handle.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
		{
			return (T)Activator.CreateInstance(typeof(T), className + "." + fieldName);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Console.WriteLine("[Android] " + className + "." + methodName + "(" + args.Length + " arguments)");
		}
	}
}
