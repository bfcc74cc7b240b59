// Stand-in for the Unity engine's AndroidJavaObject and AndroidJavaClass (the engine is not here): there is no Java here,
// so every call does nothing and returns the type's default value.
namespace UnityEngine
{
	/// <summary>
	/// A Java object.
	/// </summary>
	public class AndroidJavaObject
	{
		public T GetStatic<T>(string a_fieldName)
		{
			return default(T);
		}

		public T Call<T>(string a_methodName, params object[] a_args)
		{
			return default(T);
		}
	}

	/// <summary>
	/// A Java class, for its static members.
	/// </summary>
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string a_className)
		{
		}
	}
}
