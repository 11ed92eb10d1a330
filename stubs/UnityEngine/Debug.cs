// Stand-in for the Unity engine: Debug (lines are kept by the driver and handed to the host) and the attributes.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Write("ERROR: " + message); }
		public static void LogException(Exception exception) { Write("ERROR: " + exception); }

		static void Write(string line)
		{
			Engine.LogLines.Add(line);
			Engine.LogWriter?.Invoke(line);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}
}
