// Stand-in for Prime31's shared helpers that the Facebook scripts name: Utils.logObject writes an
// object to the log, and P31Error is the error that a failed sign-in hands its handler.
using UnityEngine;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj) => Debug.Log(obj);
	}

	public class P31Error
	{
	}
}
