// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour and
// MonoBehaviour with the members that the game calls. The engine keeps the list of GameObjects;
// Host (Host.cs) runs its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		string objectName;

		/// <summary>A component's name is its GameObject's.</summary>
		public string name
		{
			get => this is Component c ? c.gameObject.name : objectName;
			set => objectName = value;
		}

		// Unity's null rule: a destroyed object equals null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed;
			bool bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => o != null;

		public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;

		public override int GetHashCode() => base.GetHashCode();

		internal Object Copy() => (Object)MemberwiseClone();

		/// <summary>Copies the object with its children and components; references inside the copy point at the copy.</summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject clone = CopyTree(original, null, map);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (Object copy in map.Values)
			{
				for (Type type = copy.GetType(); copy is Component && type != typeof(Component); type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = field.GetValue(copy);
						if (value is Object o && map.TryGetValue(o, out Object mapped))
						{
							field.SetValue(copy, mapped);
						}
						else if (value is Object[] array)
						{
							var copied = (Object[])array.Clone();
							for (int i = 0; i < copied.Length; i++)
							{
								if (copied[i] is Object item && map.TryGetValue(item, out Object m))
								{
									copied[i] = m;
								}
							}
							field.SetValue(copy, copied);
						}
					}
				}
			}
			Engine.Wake();
			return clone;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(original.name) { tag = original.tag };
			go.active = original.active;
			map[original] = go;
			map[original.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.position = original.transform.position;
			go.transform.rotation = original.transform.rotation;
			foreach (Component component in original.components.Where(c => !(c is Transform)))
			{
				var copy = (Component)component.Copy();
				copy.gameObject = go;
				if (copy is MonoBehaviour behaviour)
				{
					behaviour.awoken = false;
					behaviour.started = false;
				}
				go.components.Add(copy);
				map[component] = copy;
			}
			foreach (GameObject child in original.Children())
			{
				CopyTree(child, go.transform, map);
			}
			return go;
		}

		/// <summary>Destroys the object at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj != null)
			{
				Engine.pendingDestroy.Add(obj);
			}
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj == null)
			{
				return;
			}
			if (obj is GameObject go)
			{
				foreach (GameObject child in go.Children())
				{
					DestroyImmediate(child);
				}
				foreach (Component component in go.components)
				{
					component.destroyed = true;
				}
				Engine.objects.Remove(go);
			}
			else if (obj is Component component)
			{
				component.gameObject.components.Remove(component);
			}
			obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
		}

		/// <summary>The first T on an active GameObject.</summary>
		public static T FindObjectOfType<T>() where T : Object
		{
			return Engine.LiveObjects().SelectMany(go => go.components).OfType<T>().FirstOrDefault();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;

		public string tag = "Untagged";

		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;

		public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
			Engine.Wake();
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			Engine.Wake();
			return component;
		}

		/// <summary>Calls the named method on every MonoBehaviour of this object.</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
			{
				Engine.Call(behaviour, methodName, value);
			}
		}

		/// <summary>The active GameObject with that name, or null.</summary>
		public static GameObject Find(string name) => Engine.LiveObjects().FirstOrDefault(go => go.name == name);

		internal IEnumerable<GameObject> Children() => Engine.objects.Where(go => go.transform.parent == transform).ToList();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public string tag => gameObject.tag;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken;
		internal bool started;

		internal bool Live => !destroyed && gameObject.activeInHierarchy;

		/// <summary>Runs the coroutine to its first yield; the frames go on with the rest.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var running = new Engine.Routine { owner = this, enumerator = routine };
			Engine.routines.Add(running);
			Engine.Run(running);
			return new Coroutine();
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Engine.Routine running in Engine.routines.Where(r => r.owner == this && r.enumerator == routine))
			{
				running.done = true;
			}
		}

		public static void print(object message) => Debug.Log(message);
	}

	public sealed class Coroutine
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}
}

namespace UnityEngine.UI
{
	// Only imported by the game; nothing of it is used.
	public class Button
	{
	}
}

namespace UnityEngine.SceneManagement
{
	// Only imported by the game; nothing of it is used.
	public class SceneManager
	{
	}
}
