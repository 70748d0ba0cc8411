// Stand-in for the Unity engine, which cannot run here: the members that the game's scripts, the
// example and the tests call, and a plain player loop (PlayerLoop) that runs their frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine;

public class Object {
	public virtual string name { get; set; }
	/// <summary>
	/// An object is false here only when it is null; in Unity, a destroyed object is also false.
	/// </summary>
	public static implicit operator bool(Object o) => (object)o != null;
	/// <summary>
	/// This stub only removes the object from the root list, at once, and does nothing for a child
	/// object. Unity destroys the object and its children at the end of the frame.
	/// </summary>
	public static void Destroy(Object o) => PlayerLoop.roots.Remove(((GameObject)o).transform);

	// Clones the original's GameObject tree; references inside the clone point at the clone.
	public static T Instantiate<T>(T original, Transform parent) where T : Object {
		var map = new Dictionary<Object, Object>();
		Clone(original as GameObject ?? (original as Component).gameObject, parent, map);
		foreach (Component c in map.Values.OfType<Component>())
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(c);
					if (v is Object[] a) {
						a = (Object[])a.Clone();
						for (int i = 0; i < a.Length; i++) if (a[i] && map.ContainsKey(a[i])) a[i] = map[a[i]];
						f.SetValue(c, a);
					} else if (v is Object o && map.ContainsKey(o)) f.SetValue(c, map[o]);
				}
		return (T)map[original];
	}

	static void Clone(GameObject g, Transform parent, Dictionary<Object, Object> map) {
		GameObject n = new GameObject(g.name);
		n.transform.SetParent(parent);
		n.SetActive(g.activeSelf);
		n.transform.localScale = g.transform.localScale;
		map[g] = n;
		map[g.transform] = n.transform;
		foreach (Component c in g.components.Skip(1)) {
			Component k = (Component)c.MemberwiseClone();
			k.gameObject = n;
			n.components.Add(k);
			map[c] = k;
		}
		foreach (Transform t in g.transform.children) Clone(t.gameObject, n.transform, map);
	}
}

public class GameObject : Object {
	internal List<Component> components = new List<Component>();
	public bool activeSelf { get; private set; } = true;
	public Transform transform => (Transform)components[0];
	public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

	public GameObject(string name) {
		this.name = name;
		AddComponent<RectTransform>();
		PlayerLoop.roots.Add(transform);
	}

	/// <summary>
	/// This stub only sets the flag. Unity also calls OnEnable or OnDisable, and calls Awake on
	/// first activation.
	/// </summary>
	public void SetActive(bool value) => activeSelf = value;
	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	public T[] GetComponents<T>() => components.OfType<T>().ToArray();

	/// <summary>
	/// Here Awake waits for the next Frame. Unity calls Awake during AddComponent when the object
	/// is active.
	/// </summary>
	public T AddComponent<T>() where T : Component, new() {
		T c = new T { gameObject = this };
		components.Add(c);
		return c;
	}

	// An active object by its path from a root, like "Canvas/HomePanel/ButtonStart".
	public static GameObject Find(string path) {
		string[] p = path.Split('/', 2);
		Transform t = PlayerLoop.roots.FirstOrDefault(r => r.name == p[0]);
		t = p.Length > 1 ? t?.Find(p[1]) : t;
		return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public override string name { get => gameObject.name; set => gameObject.name = value; }
	public T GetComponent<T>() => gameObject.GetComponent<T>();
	public T[] GetComponents<T>() => gameObject.GetComponents<T>();
	public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

	public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
		var list = new List<T>();
		Collect(gameObject, includeInactive, list);
		return list.ToArray();
	}

	internal static void Collect<T>(GameObject g, bool includeInactive, List<T> list) {
		if (!includeInactive && !g.activeInHierarchy) return;
		list.AddRange(g.GetComponents<T>());
		foreach (Transform t in g.transform.children) Collect(t.gameObject, includeInactive, list);
	}
}

public class Transform : Component {
	internal List<Transform> children = new List<Transform>();
	public Transform parent { get; private set; }
	public Vector3 localScale = Vector3.one;
	public int childCount => children.Count;
	public Transform GetChild(int index) => children[index];

	public void SetParent(Transform p) {
		(parent == null ? PlayerLoop.roots : parent.children).Remove(this);
		parent = p;
		(p == null ? PlayerLoop.roots : p.children).Add(this);
	}

	public Transform Find(string path) {
		Transform t = this;
		foreach (string n in path.Split('/')) t = t?.children.FirstOrDefault(c => c.name == n);
		return t;
	}
}

public class RectTransform : Transform { }

public class Behaviour : Component {
	public bool enabled = true;
	public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
}

public class MonoBehaviour : Behaviour {
	// Runs the IEnumerator method of that name up to its first yield; the player loop goes on.
	public void StartCoroutine(string methodName) {
		var e = (IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(this, null);
		if (e.MoveNext()) PlayerLoop.coroutines.Add(e);
	}
}

// A call of Frame is one frame: Awake once, Start once before the first Update, then Update, for
// the active and enabled MonoBehaviours in hierarchy order; then coroutines and tweens.
public static class PlayerLoop {
	public const float frameTime = 0.02f;
	internal static List<Transform> roots = new List<Transform>();
	internal static List<IEnumerator> coroutines = new List<IEnumerator>();
	static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();

	public static void Frame() {
		Time.deltaTime = frameTime * Time.timeScale;
		var all = new List<MonoBehaviour>();
		foreach (Transform r in roots.ToArray()) Component.Collect(r.gameObject, false, all);
		foreach (MonoBehaviour b in all) if (awoken.Add(b)) Call(b, "Awake");
		foreach (MonoBehaviour b in all) if (b.isActiveAndEnabled && started.Add(b)) Call(b, "Start");
		foreach (MonoBehaviour b in all) if (b.isActiveAndEnabled) Call(b, "Update");
		foreach (IEnumerator e in coroutines.ToArray()) {
			if (e.Current is WaitForSeconds w && (w.seconds -= Time.deltaTime) > 0.0001f) continue;
			if (!e.MoveNext()) coroutines.Remove(e);
		}
		DG.Tweening.DOTween.Step(Time.deltaTime);
	}

	static void Call(MonoBehaviour b, string method) =>
		b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);

	public static void Run(float seconds) {
		for (int i = (int)Math.Round(seconds / frameTime); i > 0; i--) Frame();
	}

	// Empties the scene and gives time back, so that a new scene starts fresh.
	public static void Clear() {
		roots.Clear();
		coroutines.Clear();
		awoken.Clear();
		started.Clear();
		DG.Tweening.DOTween.Clear();
		Time.timeScale = 1;
		Input.touches = new Touch[0];
	}
}

public class WaitForSeconds {
	internal float seconds;
	public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class HideInInspector : Attribute { }
public class Sprite : Object { }
public class AudioClip : Object { }
public class TextAsset : Object { public string text; }

public class AudioSource : Behaviour {
	public AudioClip clip;
	public bool loop, mute, isPlaying;
	public void Play() => isPlaying = true;
	public void Stop() => isPlaying = false;
	/// <summary>
	/// Does nothing in this stub; in Unity the clip is heard.
	/// </summary>
	public void PlayOneShot(AudioClip clip) { }
}

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) => (this.x, this.y) = (x, y);
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
	public static Vector3 one => new Vector3(1, 1, 1);
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
}

public struct Touch { public Vector2 position; }

public static class Input {
	public static Touch[] touches = new Touch[0];
	public static int touchCount => touches.Length;
	public static Touch GetTouch(int index) => touches[index];
}

public static class Time {
	public static float timeScale = 1, deltaTime;
}

public static class Screen {
	/// <summary>
	/// Fixed at 1920 in this stub; Unity reports the real screen height.
	/// </summary>
	public static int height = 1920;
}

public static class Random {
	static System.Random random = new System.Random();
	public static int Range(int min, int max) => random.Next(min, max);
}

public static class Application {
	public static string persistentDataPath = ".";
	public static event Action quitting;
	public static void Quit() => quitting?.Invoke();
}

// Loads the files that the build copies from src/Resources; a path leaves out the extension.
public static class Resources {
	public static Object Load(string path, Type type) {
		string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
		string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
		if (file == null) return null;
		Object o = (Object)Activator.CreateInstance(type);
		o.name = Path.GetFileName(path);
		if (o is TextAsset a) a.text = File.ReadAllText(file);
		return o;
	}
}

// Public fields only, as the engine's serializer does.
public static class JsonUtility {
	static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true };
	public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
	public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
}
