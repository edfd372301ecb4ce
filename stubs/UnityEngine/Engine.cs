// Stand-in for the Unity player loop: scenes, assets, messages (Awake, Start, FixedUpdate,
// Update), coroutines, physics and destroys. Not part of Unity's API: the host calls it to play
// Unity's part, registering scene builders and assets and running frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public object wait;
			public float until;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> kept = new List<GameObject>();
		internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		private static List<Routine> routines = new List<Routine>();
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static bool loading;
		private static float fixedTime;
		private static int frameCount;

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterAsset(string path, Object asset) { assets[path] = asset; }

		/// <summary>The root objects in creation order; the tree below them is in order too.</summary>
		public static List<GameObject> Roots()
		{
			return objects.FindAll(go => go.transform.parent == null);
		}

		/// <summary>A touch that begins at this screen point in the next frame.</summary>
		public static void Touch(float x, float y)
		{
			Input.touch = new Touch { position = new Vector2(x, y), phase = TouchPhase.Began };
			Input.touchCount = 1;
		}

		internal static void LoadLevel(string name)
		{
			if (!scenes.ContainsKey(name)) {
				Debug.Log("Level '" + name + "' couldn't be loaded: no such scene");
				return;
			}
			foreach (GameObject root in Roots()) {
				if (!kept.Contains(root)) Remove(root);
			}
			loading = true;
			int first = objects.Count;
			scenes[name]();
			loading = false;
			foreach (GameObject go in objects.GetRange(first, objects.Count - first)) {
				if (go.activeInHierarchy) go.components.ForEach(Awake);
			}
		}

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count; i++) Frame();
		}

		private static void Frame()
		{
			frameCount++;
			Time.time += Time.deltaTime;
			Broadcast(null);
			for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime - 1e-5f; fixedTime -= Time.fixedDeltaTime) {
				Broadcast("FixedUpdate");
				foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) {
					// In this stub a body only falls at a fixed 9.81 along y and moves by its
					// velocity, with no collisions, drag or mass. Unity's physics engine also
					// resolves contacts and takes its gravity from Physics.gravity.
					if (body.useGravity) body.velocity.y -= 9.81f * Time.fixedDeltaTime;
					body.transform.position += body.velocity * Time.fixedDeltaTime;
				}
			}
			Broadcast("Update");
			RunRoutines(false);
			RunRoutines(true);
			foreach (GameObject go in destroyQueue.ToArray()) Remove(go);
			destroyQueue.Clear();
			// In this stub a touch lasts only the frame it began in. On a Unity device a held
			// touch stays in Input, with later phases, until it ends.
			Input.touchCount = 0;
		}

		/// <summary>Calls a message on every active behaviour; null runs the pending Starts.</summary>
		private static void Broadcast(string message)
		{
			foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>()) {
				if (behaviour.destroyed || !behaviour.gameObject.activeInHierarchy) continue;
				if (message != null) {
					Call(behaviour, message, null);
				} else if (!behaviour.started) {
					behaviour.started = true;
					Call(behaviour, "Start", null);
				}
			}
		}

		internal static void AwakeTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component component in go.components.ToArray()) Awake(component);
			foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
		}

		internal static void Awake(Component component)
		{
			if (component.awoken) return;
			component.awoken = true;
			Call(component, "Awake", null);
		}

		private static void Remove(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
			go.transform.parent = null;
			go.destroyed = true;
			foreach (Component component in go.components) component.destroyed = true;
			objects.Remove(go);
			kept.Remove(go);
		}

		/// <summary>The most derived method of that name, private ones too, as Unity finds it.</summary>
		internal static MethodInfo Find(Type type, string name, int maxParameters)
		{
			string key = type.FullName + "." + name + maxParameters;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (method.Name == name && method.GetParameters().Length <= maxParameters) found = method;
				}
			}
			return methods[key] = found;
		}

		/// <summary>An exception is printed and play goes on, as in Unity.</summary>
		internal static bool Call(Component component, string name, object value)
		{
			MethodInfo method = Find(component.GetType(), name, 1);
			if (method == null) return false;
			try {
				method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
			}
			return true;
		}

		internal static void Resume(Routine routine)
		{
			try {
				if (!routine.body.MoveNext()) return;
			} catch (Exception e) {
				Debug.Log(e);
				return;
			}
			routine.frame = frameCount;
			routine.wait = routine.body.Current;
			var seconds = routine.wait as WaitForSeconds;
			if (seconds != null) routine.until = Time.time + seconds.seconds;
			routines.Add(routine);
		}

		private static void RunRoutines(bool endOfFrame)
		{
			List<Routine> due = routines.FindAll(r => (r.wait is WaitForEndOfFrame) == endOfFrame && (endOfFrame || r.frame < frameCount) && Time.time >= r.until - 1e-5f);
			routines.RemoveAll(due.Contains);
			foreach (Routine routine in due) {
				if (!routine.owner.destroyed && routine.owner.gameObject.activeInHierarchy) Resume(routine);
			}
		}
	}
}
