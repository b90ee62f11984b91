// Stand-in for the Unity player: scenes, frames, messages, coroutines, input, time and resources.
// Host is the host-side surface that the start and the tests drive; the rest is Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static bool mouseDown, mouseUp;
		static GameObject clicked;
		internal static string activeScene;
		static string sceneToLoad;
		static bool loading, inFrame;
		internal static int frameCount;
		internal static double time;

		public static void AddScene(string name, Action build) => scenes[name] = build;

		public static void AddResource(string path, Object asset) => resources[path] = asset;

		/// <summary>Takes an object and its children out of the scene, as a prefab.</summary>
		public static GameObject Asset(GameObject go)
		{
			go.inScene = false;
			objects.Remove(go);
			foreach (Transform child in go.transform) Asset(child.gameObject);
			return go;
		}

		public static void Click(GameObject target)
		{
			mouseDown = true;
			clicked = target;
		}

		public static void Release() => mouseUp = true;

		public static void Press(KeyCode key) => keysDown.Add(key);

		public static void Run(float seconds)
		{
			for (var end = time + seconds; time < end;) Frame(1 / 32f);
		}

		public static void Frame(float deltaTime)
		{
			frameCount++;
			time += deltaTime;
			Time.deltaTime = deltaTime;
			inFrame = true;
			foreach (var b in Behaviours())
				if (b.live && !b.started)
				{
					b.started = true;
					Send(b, "Start");
				}
			if (clicked is object && clicked.activeInHierarchy && clicked.components.Any(c => c is Collider2D collider && collider.enabled))
				foreach (var b in clicked.components.OfType<MonoBehaviour>().ToArray()) Send(b, "OnMouseDown");
			ForStarted("Update");
			foreach (var c in coroutines.ToArray()) c.Poll(false);
			DG.Tweening.DOTween.Tick(deltaTime);
			ForStarted("LateUpdate");
			foreach (var c in coroutines.ToArray()) c.Poll(true);
			coroutines.RemoveAll(c => c.done);
			while (destroyQueue.Count > 0)
			{
				var o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
			inFrame = false;
			if (sceneToLoad != null)
			{
				var name = sceneToLoad;
				sceneToLoad = null;
				LoadNow(name);
			}
			mouseDown = mouseUp = false;
			keysDown.Clear();
			clicked = null;
		}

		static IEnumerable<MonoBehaviour> Behaviours() => objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray());

		static void ForStarted(string message)
		{
			foreach (var b in Behaviours())
				if (b.live && b.started) Send(b, message);
		}

		internal static void Send(MonoBehaviour b, string message)
		{
			var key = (b.GetType(), message);
			if (!methods.TryGetValue(key, out var method))
			{
				for (var t = key.Item1; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				methods[key] = method;
			}
			if (method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null) is IEnumerator routine) b.StartCoroutine(routine);
		}

		/// <summary>Sends Awake, OnEnable and OnDisable as the behaviour's state now asks.</summary>
		internal static void Sync(Component component)
		{
			if (!(component is MonoBehaviour b) || !b.go.inScene || loading) return;
			if (b.go.activeInHierarchy && !b.destroyed && !b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			var on = b.go.activeInHierarchy && !b.destroyed && b.enabled;
			if (on != b.live)
			{
				b.live = on;
				Send(b, on ? "OnEnable" : "OnDisable");
			}
			if (!b.go.activeInHierarchy || b.destroyed) b.StopAllCoroutines();
		}

		internal static void SyncTree(GameObject go)
		{
			foreach (var c in go.components.ToArray()) Sync(c);
			foreach (Transform child in go.transform) SyncTree(child.gameObject);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (var c in go.components.ToArray())
					if (!(c is Transform)) DestroyNow(c);
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				go.destroyed = go.transform.destroyed = true;
				go.transform.SetParentKeepLocal(null);
				objects.Remove(go);
			}
			else if (o is Component c)
			{
				c.destroyed = true;
				Sync(c);
				if (c is MonoBehaviour b && b.awoken) Send(b, "OnDestroy");
				c.go.components.Remove(c);
			}
		}

		internal static void LoadScene(string name)
		{
			// Outside a frame the scene loads at once, while Unity always loads it on the next
			// frame; inside a frame it waits until the end of that frame.
			if (inFrame) sceneToLoad = name;
			else LoadNow(name);
		}

		static void LoadNow(string name)
		{
			if (!scenes.TryGetValue(name, out var build))
				throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
			foreach (var root in SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects()) DestroyNow(root);
			activeScene = name;
			loading = true;
			try
			{
				build();
			}
			finally
			{
				loading = false;
			}
			foreach (var o in objects.ToArray())
				foreach (var c in o.components.ToArray()) Sync(c);
		}

		/// <summary>
		/// Copies a GameObject with its children and components into the scene; fields that pointed
		/// inside the original point at the copy.
		/// </summary>
		internal static GameObject Copy(GameObject original, Vector3 position)
		{
			var map = new Dictionary<Object, Object>();
			var copy = CopyTree(original, null, map);
			foreach (var component in map.Values.OfType<Component>())
				for (var t = component.GetType(); t.Assembly != typeof(Host).Assembly; t = t.BaseType)
					foreach (var field in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					{
						var value = field.GetValue(component);
						if (value is Object o && map.TryGetValue(o, out var mapped)) field.SetValue(component, mapped);
						else if (value is Object[] array)
						{
							var remapped = (Object[])array.Clone();
							for (var i = 0; i < remapped.Length; i++)
								if (remapped[i] is object && map.TryGetValue(remapped[i], out mapped)) remapped[i] = mapped;
							field.SetValue(component, remapped);
						}
					}
			copy.transform.position = position;
			SyncTree(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(original.name) { activeSelf = original.activeSelf };
			map[original] = go;
			map[original.transform] = go.transform;
			go.transform.SetParentKeepLocal(parent);
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localScale = original.transform.localScale;
			foreach (var c in original.components)
				if (!(c is Transform))
				{
					// MemberwiseClone makes the copy share every other reference field with the
					// original, such as a list, and only Object arrays are cloned; Unity gives the
					// copy its own serialized lists and arrays.
					var clone = go.Attach((Component)c.Clone());
					if (clone is MonoBehaviour b) b.awoken = b.live = b.started = false;
					map[c] = clone;
				}
			foreach (Transform child in original.transform) CopyTree(child.gameObject, go.transform, map);
			return go;
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}

	/// <summary>
	/// A running coroutine: nested IEnumerators run on its stack; it never resumes in the frame in
	/// which it yielded.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object waitingOn;
		double resumeAt;
		int yieldedIn;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		internal void Poll(bool endOfFrame)
		{
			// The yieldedIn check holds a coroutine that yields WaitForEndOfFrame until the end of
			// the next frame, while Unity resumes it at the end of the frame in which it yielded.
			if (done || yieldedIn == Host.frameCount || waitingOn is WaitForEndOfFrame != endOfFrame) return;
			var ready = waitingOn switch
			{
				WaitForSeconds _ => Host.time >= resumeAt,
				Coroutine other => other.done,
				CustomYieldInstruction instruction => !instruction.keepWaiting,
				_ => true,
			};
			if (ready) Step();
		}

		internal void Step()
		{
			while (!done)
			{
				var top = stack.Peek();
				if (!top.MoveNext())
				{
					stack.Pop();
					done |= stack.Count == 0;
					continue;
				}
				if (done) return;
				if (top.Current is IEnumerator nested)
				{
					stack.Push(nested);
					continue;
				}
				waitingOn = top.Current;
				yieldedIn = Host.frameCount;
				if (waitingOn is WaitForSeconds wait) resumeAt = Host.time + wait.seconds;
				return;
			}
		}
	}

	public static class Time
	{
		public static float time => (float)Host.time;
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode
	{
		Escape,
	}

	public static class Input
	{
		/// <summary>
		/// Settable here so the host can place the pointer; Unity's Input.mousePosition is
		/// read-only.
		/// </summary>
		public static Vector3 mousePosition { get; set; }
		public static bool GetMouseButtonDown(int button) => button == 0 && Host.mouseDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && Host.mouseUp;
		public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object => Host.resources.TryGetValue(path, out var asset) ? asset as T : null;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }

		public GameObject[] GetRootGameObjects() => Host.objects.Where(o => o.transform.parent is null).ToArray();
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Host.LoadScene(sceneName);
		public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
	}
}
