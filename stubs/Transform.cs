// Stand-in for the Unity engine's UnityEngine.Transform and RectTransform: positions add up without rotation or scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		Transform parentT;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 localEulerAngles { get; set; }

		public Transform parent { get => parentT; set => SetParent(value); }

		public Vector3 position
		{
			get => parentT == null ? localPosition : parentT.position + localPosition;
			set => localPosition = parentT == null ? value : value - parentT.position;
		}


		// Keeps localPosition (Unity keeps the world position).
		public void SetParent(Transform p)
		{
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
		}

		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
		{
			localEulerAngles += new Vector3(xAngle, yAngle, zAngle);
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
		{
			localEulerAngles += axis * angle;
		}

		// Path of child names ("a/b"), inactive children included; null if not found.
		public Transform FindChild(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		internal void Replace(Transform old)
		{
			localPosition = old.localPosition;
			localScale = old.localScale;
			localEulerAngles = old.localEulerAngles;
			parentT = old.parentT;
			if (parentT != null)
				parentT.children[parentT.children.IndexOf(old)] = this;
			children = old.children;
			foreach (Transform c in children)
				c.parentT = this;
		}
	}

	public class RectTransform : Transform
	{
		// localPosition's x and y; z is kept.
		public Vector2 anchoredPosition
		{
			get => localPosition;
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}
	}
}
