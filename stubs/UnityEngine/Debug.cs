// Stand-in for Unity's Debug: messages go to the host's log (Host.Log).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static void Write(string kind, object message)
		{
			string line = kind + (message == null ? "Null" : message.ToString());
			Host.Log.Add(line);
		}

		public static void Log(object message) => Write("", message);

		public static void LogWarning(object message) => Write("Warning: ", message);

		public static void LogError(object message) => Write("Error: ", message);

		public static void LogException(Exception exception)
		{
			// Also kept in Host.Exceptions, unlike Unity, which only logs the exception.
			Host.Exceptions.Add(exception);
			Write("Exception: ", exception);
		}
	}
}
