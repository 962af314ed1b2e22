// Stand-in for the Unity engine (not the engine itself): its object model and frame loop, with only the members that
// the game's scripts, their added classes and the console start call. Host is this stand-in's own API for the start
// and the tests: scenes, frames, input and a record of what the GUI drew.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		// Copies the name and tag: the game instantiates only plain placeholders.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy(Object o)
		{
			o.destroyed = true;
			Host.objects.Remove(o as GameObject);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }

		// This object first, then its active children depth first, in the order they were parented.
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return components.OfType<T>().Concat(transform.children.Where(c => c.gameObject.activeInHierarchy)
				.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag) { return Host.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy); }
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		// Calls the method on every script of this object; a value goes along when the method takes one.
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (var script in GetComponents<MonoBehaviour>())
				received |= Host.Call(script, methodName, value) != Missing.Value;
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
	}

	// Positions and rotations are world values; children do not follow their parent.
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward => rotation * Vector3.forward;

		public void LookAt(Vector3 worldPosition)
		{
			if (worldPosition != position) rotation = Quaternion.LookRotation(worldPosition - position);
		}
		public void LookAt(Transform target) { LookAt(target.position); }
		public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers); }
		public Vector3 InverseTransformPoint(Vector3 point) { return Quaternion.Inverse(rotation) * (point - position); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			Host.coroutines.Add(c);
			c.Step();
			return c;
		}

		// Stops this script's coroutines made by the iterator method of that name.
		public void StopCoroutine(string methodName)
		{
			Host.coroutines.RemoveAll(c => c.owner == this && c.routine.GetType().Name.StartsWith("<" + methodName + ">"));
		}

		public static void print(object message) { Console.WriteLine(message); }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		object wait;
		float resumeAt;
		int steppedFrame = -1;

		internal void Step()
		{
			if (done || steppedFrame == Host.frame || Time.time < resumeAt
			    || wait is Coroutine c && !c.done || wait is AsyncOperation)
				return;
			steppedFrame = Host.frame;
			try { done = !routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); done = true; }
			if (done) { Host.coroutines.Remove(this); return; }
			wait = routine.Current;
			resumeAt = wait is WaitForSeconds w ? Time.time + w.seconds : 0;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class WaitForFixedUpdate { }
	public class WaitForEndOfFrame { }
	// A coroutine that waits on a scene load waits until the load ends it with its scene.
	public class AsyncOperation { }

	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();
		internal static string loading;
		internal static int loadDelay;
		internal static int frame;
		internal static string pressStyle;
		internal static int pressCount;
		internal static List<string> drawing = new List<string>();

		public static string scene { get; private set; }
		public static bool quit;
		// What OnGUI drew in the last frame: "button STYLE", "label TEXT", "texture NAME", "scroll X Y".
		public static List<string> screen { get; private set; } = new List<string>();
		public static IEnumerable<GameObject> Objects => objects.Where(o => o.activeInHierarchy);

		public static void AddScene(string name, int buildIndex, Action build) { scenes[name] = (buildIndex, build); }
		internal static string SceneName(int buildIndex) { return scenes.First(s => s.Value.index == buildIndex).Key; }

		public static void Load(string name)
		{
			Console.WriteLine("Loading scene " + name);
			loading = null;
			foreach (var o in objects) o.destroyed = true;
			objects.Clear();
			coroutines.Clear();
			scene = name;
			Application.loadedLevel = scenes[name].index;
			scenes[name].build();
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count && !quit; i++) Frame();
		}

		// Presses the Nth button drawn with that style in the next frame; false when there was none.
		public static bool Press(string style, int nth = 1)
		{
			pressStyle = style;
			pressCount = nth;
			Frame();
			bool pressed = pressStyle == null;
			pressStyle = null;
			return pressed;
		}

		public static void Tap(float x, float y)
		{
			Input.mouseDown = true;
			Input.mousePosition = new Vector3(x, y, 0);
			Frame();
		}

		public static void Drag(float dx)
		{
			Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(dx, 0) } };
			Frame();
		}

		public static void Key(KeyCode key)
		{
			Input.keyUp = key;
			Frame();
		}

		public static void Frame()
		{
			frame++;
			Time.time += Time.deltaTime;
			var live = Objects.ToList();
			var scripts = live.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
			foreach (var s in scripts.Where(s => !s.awoken))
			{
				s.awoken = true;
				Call(s, "Awake");
				if (s.enabled) Call(s, "OnEnable");
			}
			foreach (var s in scripts.Where(s => s.enabled && !s.started))
			{
				s.started = true;
				if (Call(s, "Start") is IEnumerator routine) s.StartCoroutine(routine);
			}
			Run(scripts, "Update");
			foreach (var c in coroutines.ToList())
				if (c.owner.gameObject.activeInHierarchy) c.Step();
			foreach (var a in live.SelectMany(o => o.GetComponents<Animation>())) a.Advance();
			Run(scripts, "LateUpdate");
			drawing = new List<string>();
			Run(scripts, "OnGUI");
			screen = drawing;
			Input.mouseDown = false;
			Input.touches = new Touch[0];
			Input.keyUp = null;
			if (loading != null && loadDelay-- <= 0) Load(loading);
		}

		static void Run(List<MonoBehaviour> scripts, string method)
		{
			foreach (var s in scripts)
				if (s.enabled && s.gameObject.activeInHierarchy) Call(s, method);
		}

		// Calls a script's method by name, public or not, the way the engine calls its messages; Missing.Value when it has none.
		internal static object Call(MonoBehaviour script, string method, object value = null)
		{
			var m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return Missing.Value;
			try { return m.Invoke(script, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
		}
	}
}
