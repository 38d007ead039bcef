// Stand-in for the Unity engine's UnityEngine.GameObject: state only, no rendering, physics or sound.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool active = true;

		public Transform transform { get; private set; }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.components.Add(transform);
		}

		// Not awoken here: Engine.Frame (or SetActive(true)) wakes it. Adding a Transform type (RectTransform) replaces the Transform.
		public T AddComponent<T>() where T : Component
		{
			// Unity instead runs Awake and OnEnable inside AddComponent when the object is active.
			T c = Activator.CreateInstance<T>();
			c.gameObject = this;
			if (c is Transform t)
			{
				Transform old = transform;
				t.Replace(old);
				components[components.IndexOf(old)] = t;
				Engine.components[Engine.components.IndexOf(old)] = t;
				old.destroyed = true;
				transform = t;
			}
			else
			{
				components.Add(c);
				Engine.components.Add(c);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t)
					return t;
			return default;
		}

		public void SetActive(bool value)
		{
			if (value == active)
				return;
			if (!value)
			{
				Component[] was = activeInHierarchy ? transform.GetComponentsInChildren<Component>() : new Component[0];
				active = false;
				foreach (Component c in was)
				{
					if (c is MonoBehaviour m)
					{
						if (m.awake && m.enabled)
							Engine.Send(m, "OnDisable");
						Engine.StopAllCoroutines(m);
					}
				}
				return;
			}
			active = true;
			if (!activeInHierarchy)
				return;
			foreach (Component c in transform.GetComponentsInChildren<Component>())
			{
				if (!c.awake)
					Engine.Wake(c);
				else if (c is MonoBehaviour m && m.enabled)
					Engine.Send(m, "OnEnable");
			}
		}

		// Calls the method (0 or 1 parameter) on every MonoBehaviour of this object that has it.
		public void SendMessage(string methodName, object value = null)
		{
			// Unity logs an error when no component has the method; this stub quietly calls
			// nothing.
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour m)
					Engine.Send(m, methodName, value);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array here, unlike Unity, which throws.
			return Engine.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}
}
