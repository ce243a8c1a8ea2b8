// Stand-in for the UnityScript runtime (UnityScript.Lang) that the scripts converted from
// UnityScript call.
using System.Collections;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object collection) { return ((IEnumerable)collection).GetEnumerator(); }
		/// <summary>Writes a changed value type back into an array being iterated; the scripts' lists hold classes, so there is nothing to write.</summary>
		public static void Update(IEnumerator enumerator, object value) { }
	}

	public static class UnityBuiltins
	{
		public static int parseInt(float value) { return (int)value; }
	}
}
