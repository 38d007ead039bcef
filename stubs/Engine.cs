// Stand-in for the Unity engine's player loop (Engine, the stand-in's own), Time, Input and coroutines: state only, no rendering, physics or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { None, Escape }

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Input
	{
		public static bool GetKeyUp(KeyCode key) => Engine.keysUp.Contains(key);
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForSecondsRealtime
	{
		internal float seconds;
		public WaitForSecondsRealtime(float time) { seconds = time; }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal float timer;
		internal int frame;
		internal bool done;
		internal Coroutine parent;

		internal Coroutine() { }
	}

	// The host's loop: builds nothing, runs the messages and coroutines of the objects made with new GameObject.
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		static HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int frame;

		public static void Frame(float deltaTime)
		{
			frame++;
			Time.unscaledDeltaTime = deltaTime;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			keysUp = keysNext;
			keysNext = new HashSet<KeyCode>();

			Component[] all = components.ToArray();
			foreach (Component c in all)
				if (!c.awake && c.gameObject.activeInHierarchy)
					Wake(c);
			foreach (Component c in all)
			{
				if (c is MonoBehaviour m && m.awake && !m.started && Live(m))
				{
					m.started = true;
					Send(m, "Start");
				}
			}
			foreach (Component c in all)
				if (c is MonoBehaviour m && m.started && Live(m))
					Send(m, "Update");
			foreach (Component c in all)
				if (c is MonoBehaviour m && m.started && Live(m))
					Send(m, "LateUpdate");

			// Coroutines resume here, after every LateUpdate; Unity resumes those yielding null or
			// WaitForSeconds after Update and before LateUpdate.
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.frame == frame)
					continue;
				if (co.wait is Coroutine inner && !inner.done)
					continue;
				if (co.wait is WaitForSeconds || co.wait is WaitForSecondsRealtime)
				{
					co.timer -= co.wait is WaitForSeconds ? Time.deltaTime : Time.unscaledDeltaTime;
					if (co.timer > 1e-5f)
						continue;
				}
				Run(co);
			}
			coroutines.RemoveAll(co => co.done);
			keysUp.Clear();
		}

		// A new scene: OnDisable and OnDestroy sent, every object destroyed (== null), coroutines dropped, time reset.
		public static void Clear()
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour m && m.awake && Live(m))
					Send(m, "OnDisable");
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour m && m.awake)
					Send(m, "OnDestroy");
			foreach (GameObject o in objects)
				o.destroyed = true;
			foreach (Component c in components)
				c.destroyed = true;
			objects.Clear();
			components.Clear();
			coroutines.Clear();
			keysUp.Clear();
			keysNext.Clear();
			// Unity keeps Time.timeScale and Time.time across a scene load; this stub resets both.
			Time.timeScale = 1f;
			Time.time = 0f;
			Time.deltaTime = 0f;
			Time.unscaledDeltaTime = 0f;
		}

		// Input.GetKeyUp(key) is true during the next Frame only.
		public static void KeyUp(KeyCode key) => keysNext.Add(key);

		public static void Focus(bool focus)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour m && m.awake && Live(m))
					Send(m, "OnApplicationFocus", focus);
		}

		static bool Live(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

		internal static void Wake(Component c)
		{
			c.awake = true;
			if (c is MonoBehaviour m)
			{
				Send(m, "Awake");
				if (Live(m))
					Send(m, "OnEnable");
			}
		}

		// Calls the message by name, private or public, declared on the type or a base type; 0 or 1 parameter.
		internal static void Send(MonoBehaviour m, string name, object arg = null)
		{
			MethodInfo mi = Find(m.GetType(), name);
			if (mi == null)
				return;
			object[] args = mi.GetParameters().Length == 0 ? null : new[] { arg };
			object r = mi.Invoke(m, BindingFlags.DoNotWrapExceptions, null, args, null);
			if (r is IEnumerator e)
				m.StartCoroutine(e);
		}

		static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found))
				return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethod)
					{
						found = mi;
						break;
					}
			methods[(type, name)] = found;
			return found;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!", owner);
				return null;
			}
			var co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Run(co);
			return co;
		}

		internal static void StopAllCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == owner)
					co.done = true;
		}

		// Runs to the next yield; a finished coroutine resumes the one waiting for it at once.
		static void Run(Coroutine co)
		{
			co.frame = frame;
			if (!co.routine.MoveNext())
			{
				co.done = true;
				if (co.parent != null && !co.parent.done)
					Run(co.parent);
				return;
			}
			object y = co.routine.Current;
			co.wait = y;
			co.timer = y is WaitForSeconds w ? w.seconds : y is WaitForSecondsRealtime r ? r.seconds : 0f;
			if (y is Coroutine inner)
				inner.parent = co;
		}
	}
}
