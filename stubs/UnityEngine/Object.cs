// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform). Messages, frames and scenes are run by the stand-in player in Host.cs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		static bool Dead(Object o) => o is null || o.destroyed;

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) => Dead(a) && Dead(b) || ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object other) => base.Equals(other);
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object obj)
		{
			if (obj) Host.destroyQueue.Add(obj);
		}

		/// <summary>
		/// The copy keeps the original's name and the rotation is ignored, while Unity names the
		/// copy with "(Clone)" appended and applies the rotation.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Host.Copy(original, position);

		internal Object Clone() => (Object)MemberwiseClone();
	}

	public class Component : Object
	{
		internal GameObject go;

		public override string name
		{
			get => go.name;
			set => go.name = value;
		}

		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get => _enabled;
			set { _enabled = value; Host.Sync(this); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine(this, routine);
			Host.coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public void StopAllCoroutines()
		{
			foreach (var coroutine in Host.coroutines)
				if (ReferenceEquals(coroutine.owner, this)) coroutine.done = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;

		public GameObject(string name)
		{
			this.name = name;
			transform = Attach(new Transform());
			inScene = true;
			Host.objects.Add(this);
		}

		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.go.activeInHierarchy);

		internal T Attach<T>(T component) where T : Component
		{
			component.go = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = Attach(new T());
			Host.Sync(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T GetComponentInChildren<T>()
		{
			var found = GetComponent<T>();
			foreach (var child in transform.children)
				if (found == null && child.go.activeInHierarchy) found = child.go.GetComponentInChildren<T>();
			return found;
		}

		public T GetComponentInParent<T>()
		{
			var found = GetComponent<T>();
			return found != null || transform.parent is null ? found : transform.parent.go.GetComponentInParent<T>();
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			activeSelf = value;
			Host.SyncTree(this);
		}

		/// <summary>
		/// Matches the whole name only; Unity's GameObject.Find also reads a name that contains '/'
		/// as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Host.objects.Find(o => o.name == name && o.activeInHierarchy);
	}

	/// <summary>
	/// World position is the parent's world position plus the local one; rotation and scale do not
	/// move children here.
	/// </summary>
	public sealed class Transform : Component, IEnumerable
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position
		{
			get => _parent is null ? localPosition : _parent.position + localPosition;
			set => localPosition = _parent is null ? value : value - _parent.position;
		}

		public Transform parent
		{
			get => _parent;
			set
			{
				var world = position;
				SetParentKeepLocal(value);
				position = world;
				Host.SyncTree(go);
			}
		}

		internal void SetParentKeepLocal(Transform value)
		{
			_parent?.children.Remove(this);
			_parent = value;
			value?.children.Add(this);
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public void SetSiblingIndex(int index)
		{
			_parent.children.Remove(this);
			_parent.children.Insert(index, this);
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}
}
