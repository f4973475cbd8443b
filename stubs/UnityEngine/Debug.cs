// Stand-in for the Unity engine (UnityEngine): Debug, writing the game's log to standard error.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Write("", message);
		}

		public static void LogFormat(string format, params object[] args)
		{
			Write("", string.Format(format, args));
		}

		public static void LogWarning(object message)
		{
			Write("Warning: ", message);
		}

		public static void LogError(object message)
		{
			Write("Error: ", message);
		}

		/// <summary>
		/// The context is ignored in this stub; Unity links the log entry to that object.
		/// </summary>
		public static void LogError(object message, Object context)
		{
			Write("Error: ", message);
		}

		public static void LogException(Exception exception)
		{
			Write("Exception: ", exception);
		}

		private static void Write(string level, object message)
		{
			Console.Error.WriteLine(level + message);
		}
	}
}
