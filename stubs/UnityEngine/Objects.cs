// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform):
// only the members this game's scripts call. Player (Player.cs) runs the scripts' messages frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Dead(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !Dead(o);
		}

		public override bool Equals(object o)
		{
			return o is Object other ? this == other : o == null && Dead(this);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static void Destroy(Object o)
		{
			if (!Dead(o))
				Player.destroys.Add(o);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			Transform t = o is Component c ? c.transform : ((GameObject)o).transform;
			while (t.parent != null)
				t = t.parent;
			t.gameObject.kept = true;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Player.objects)
			{
				if (type.IsInstanceOfType(go))
					found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c))
						found.Add(c);
			}
			return found.ToArray();
		}

		public static Object Instantiate(Object original)
		{
			if (Dead(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original is Component c ? c.gameObject : (GameObject)original;
			List<MonoBehaviour> copies = new List<MonoBehaviour>();
			GameObject copy = Copy(source, null, copies);
			copy.name = source.name + "(Clone)";
			foreach (MonoBehaviour b in copies)
				Player.Send(b, "Awake");
			return original is Component ? copy.components[source.components.IndexOf((Component)original)] : copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = copy is Component c ? c.transform : ((GameObject)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		static GameObject Copy(GameObject source, Transform parent, List<MonoBehaviour> copies)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			foreach (Component c in source.components)
			{
				if (c is Transform)
					continue;
				Component clone = (Component)Activator.CreateInstance(c.GetType());
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					if (t != typeof(MonoBehaviour))
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							f.SetValue(clone, f.GetValue(c));
				copy.Attach(clone);
				if (clone is MonoBehaviour b)
					copies.Add(b);
			}
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, copy.transform, copies);
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		internal bool kept;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Player.objects.Add(this);
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		internal void Attach(Component c)
		{
			c.go = this;
			c.name = name;
			components.Add(c);
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type needed in require.types)
					if (needed != null && GetComponent(needed) == null)
						AddComponent(needed);
			Component c = (Component)Activator.CreateInstance(type);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.GetValue(c) != null)
					continue;
				if (f.FieldType == typeof(string))
					f.SetValue(c, string.Empty);
				else if (f.FieldType.IsArray)
					f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.FieldType == typeof(GUIStyle))
					f.SetValue(c, new GUIStyle());
			}
			Attach(c);
			if (Player.Inspect != null)
				Player.Inspect(c);
			if (c is MonoBehaviour b)
				Player.Send(b, "Awake");
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T t && !c.destroyed)
					found.Add(t);
			return found.ToArray();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Player.objects.FindAll(go => go.tag == tag).ToArray();
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null);
		}

		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
				received |= Player.Send(b, methodName, value);
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public Component GetComponent(Type type)
		{
			return go.GetComponent(type);
		}

		public T GetComponent<T>()
		{
			return go.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return go.GetComponents<T>();
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (value != isEnabled)
					OnEnabled(value);
				isEnabled = value;
			}
		}

		internal virtual void OnEnabled(bool value)
		{
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Player.invokes.Add(new KeyValuePair<float, Action>(Time.time + time, () => Player.Send(this, methodName)));
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Player.StartCoroutine(this, routine);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void Rotate(Vector3 axis, float angle)
		{
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute
	{
		internal Type[] types;

		public RequireComponent(Type type) : this(type, null)
		{
		}

		public RequireComponent(Type type, Type type2)
		{
			types = new Type[] { type, type2 };
		}
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal float waitUntil;
		internal Coroutine waitFor;
		internal bool done;
	}
}
