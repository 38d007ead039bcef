// Stand-in for the Unity engine's Debug, Application, Screen, ScreenCapture and inspector attributes: Debug writes one line to standard output.
using System;

namespace UnityEngine
{
	public enum ThreadPriority { Low, BelowNormal, Normal, High }

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void Log(object message, Object context) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogWarning(object message, Object context) => LogWarning(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
		public static void LogError(object message, Object context) => LogError(message);
	}

	public static class Application
	{
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;
	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
	}

	public static class ScreenCapture
	{
		// A blank texture of the screen's size: nothing is rendered.
		public static Texture2D CaptureScreenshotAsTexture() => new Texture2D(Screen.width, Screen.height);
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		// Recorded only: AddComponent adds nothing for it.
		public RequireComponent(Type requiredComponent) { }
	}
}
