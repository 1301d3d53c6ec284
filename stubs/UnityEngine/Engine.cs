// Stand-in for the rest of the Unity engine that the game's scripts call: time, input, logging,
// application, resources and the editor attributes. Plain records; StandIn.Host drives them.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1f;
		public static int frameCount { get; internal set; }
	}

	/// <summary>Buttons are the actions that the host holds; axes and the mouse are set by the host.</summary>
	public static class Input
	{
		internal static HashSet<string> held = new HashSet<string>(), prevHeld = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static bool mouse, prevMouse;

		public static Vector3 mousePosition { get; internal set; }

		public static bool anyKeyDown { get { return held.Any(a => !prevHeld.Contains(a)) || GetMouseButtonDown(0); } }

		public static bool GetButton(string name) { return held.Contains(name); }
		public static bool GetButtonDown(string name) { return held.Contains(name) && !prevHeld.Contains(name); }
		public static bool GetButtonUp(string name) { return !held.Contains(name) && prevHeld.Contains(name); }

		public static float GetAxis(string name)
		{
			float value;
			// An axis never set gives 0 here, where Unity throws an ArgumentException for an axis
			// the Input Manager does not define.
			return axes.TryGetValue(name, out value) ? value : 0f;
		}

		/// <summary>
		/// Only button 0 is tracked, so any other button is never down here, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouse && !prevMouse; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !mouse && prevMouse; }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void Break() { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	public static class Application
	{
		public static bool isPlaying = true;

		/// <summary>The level that LoadLevel was last asked for.</summary>
		public static string loadedLevelName = string.Empty;

		public static void LoadLevel(string name)
		{
			// This only records and logs the name, so the current scene's objects stay and no
			// level is loaded, unlike Unity.
			loadedLevelName = name;
			Debug.Log("LoadLevel " + name);
		}

		public static void Quit()
		{
			Host.QuitRequested = true;
			Debug.Log("Quit");
		}
	}

	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			return Host.Resources.FirstOrDefault(r => r.name == path && systemTypeInstance.IsInstanceOfType(r) && !Object.Dead(r));
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;

		public RequireComponent(Type requiredComponent, Type requiredComponent2 = null, Type requiredComponent3 = null)
		{
			m_Type0 = requiredComponent;
			m_Type1 = requiredComponent2;
			m_Type2 = requiredComponent3;
		}
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class ExecuteInEditMode : Attribute { }

	public class HideInInspector : Attribute { }

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}
}
