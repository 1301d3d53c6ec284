// The host's part of the Unity stand-in: the scene that the engine would hold, the frame loop that
// drives the scripts (as in Unity: FixedUpdate, Start, Update, coroutines and Invokes, LateUpdate,
// then the frame's Destroys), messages by reflection, and the input that the host holds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
	public static class Host
	{
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<Coroutine> Routines = new List<Coroutine>();
		internal static readonly List<Object> Resources = new List<Object>();
		static readonly List<Component> pendingAwake = new List<Component>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool inFrame;

		internal static HashSet<string> requestedActions = new HashSet<string>();
		internal static bool requestedMouse;

		/// <summary>What Application.Quit was asked for.</summary>
		public static bool QuitRequested { get; internal set; }

		internal static IEnumerable<Component> Components { get { return Objects.SelectMany(o => o.components).ToList(); } }

		/// <summary>Runs one frame of the given step, in seconds (before Time.timeScale).</summary>
		public static void Step(float step = 1f / 60f)
		{
			inFrame = true;
			Time.frameCount++;
			Input.prevHeld = Input.held;
			Input.held = new HashSet<string>(requestedActions);
			Input.prevMouse = Input.mouse;
			Input.mouse = requestedMouse;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;

			List<Component> awake = pendingAwake.ToList();
			pendingAwake.Clear();
			foreach (Component c in awake)
				Awake(c);

			// FixedUpdate, and the Rigidbody integration after it, run exactly once per frame with
			// the frame's deltaTime here, unlike Unity, which runs them on a fixed timestep zero
			// or more times a frame. A script first started this frame gets its first FixedUpdate
			// only on the next frame.
			List<MonoBehaviour> scripts = Components.OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in scripts)
				if (b.started && Live(b))
					Call(b, "FixedUpdate", null, false);
			foreach (Rigidbody body in Components.OfType<Rigidbody>())
				body.Integrate(Time.deltaTime);
			foreach (MonoBehaviour b in scripts)
				if (!b.started && Live(b))
				{
					b.started = true;
					Call(b, "Start", null, false);
				}
			foreach (MonoBehaviour b in scripts)
				if (b.started && Live(b))
					Call(b, "Update", null, false);
			RunRoutines();
			foreach (MonoBehaviour b in scripts)
				if (b.started && Live(b))
					Call(b, "LateUpdate", null, false);

			List<Object> doomed = toDestroy.ToList();
			toDestroy.Clear();
			foreach (Object o in doomed)
				DestroyNow(o);
			inFrame = false;
		}

		/// <summary>Holds these cInput actions (and Input buttons) from the next frame on.</summary>
		public static void Hold(params string[] actions) { requestedActions = new HashSet<string>(actions); }

		/// <summary>Sets an axis, kept until set again.</summary>
		public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }

		/// <summary>Puts the mouse at a screen position, with button 0 held or not from the next frame on.</summary>
		public static void SetMouse(Vector3 position, bool button0)
		{
			Input.mousePosition = position;
			requestedMouse = button0;
		}

		/// <summary>An asset that Resources.Load can find by its name and type.</summary>
		public static void AddResource(Object asset) { Resources.Add(asset); }

		/// <summary>Destroys the whole scene (OnDestroy runs) and resets time, input and records.</summary>
		public static void Clear()
		{
			foreach (GameObject o in Objects.ToList())
				if (o.transform.parent == null)
					DestroyNow(o);
			Objects.Clear();
			Routines.Clear();
			Resources.Clear();
			pendingAwake.Clear();
			toDestroy.Clear();
			inFrame = false;
			Time.time = Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Time.frameCount = 0;
			Input.held = new HashSet<string>();
			Input.prevHeld = new HashSet<string>();
			Input.axes.Clear();
			Input.mouse = Input.prevMouse = requestedMouse = false;
			Input.mousePosition = Vector3.zero;
			requestedActions = new HashSet<string>();
			Application.loadedLevelName = string.Empty;
			QuitRequested = false;
			AudioSource.playedAtPoint.Clear();
		}

		static bool Live(Behaviour b) { return b.enabled && !b.destroyed && !b.gameObject.destroyed; }

		internal static void Added(Component c)
		{
			// A component added outside Step gets Awake only at the start of the next Step, unlike
			// Unity, where AddComponent on an active object calls Awake at once.
			if (inFrame)
				Awake(c);
			else
				pendingAwake.Add(c);
		}

		static void Awake(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.awoken || Object.Dead(b) || Object.Dead(b.gameObject))
				return;
			b.awoken = true;
			Call(b, "Awake", null, false);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			methods[(type, name)] = found;
			return found;
		}

		/// <summary>Calls a script's message by name, as Unity does; an exception is written to standard error.</summary>
		internal static bool Call(Component target, string name, object arg, bool withArg)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null)
				return false;
			try
			{
				m.Invoke(target, m.GetParameters().Length == 1 ? new[] { withArg ? arg : null } : new object[0]);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			}
			return true;
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { owner = owner, methodName = name, routine = routine };
			Routines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			c.lastFrame = Time.frameCount;
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
				more = false;
			}
			// Only WaitForSeconds delays a routine here, and any other yielded value, a nested
			// Coroutine included, resumes it on the next frame. Unity instead waits for a yielded
			// Coroutine to finish.
			if (!more)
				c.done = true;
			else if (c.routine.Current is WaitForSeconds)
				c.resumeAt = Time.time + ((WaitForSeconds)c.routine.Current).seconds;
		}

		static void RunRoutines()
		{
			foreach (Coroutine c in Routines.ToList())
			{
				if (c.done || Object.Dead(c.owner) || Object.Dead(c.owner.gameObject))
					c.done = true;
				else if (c.lastFrame < Time.frameCount && Time.time >= c.resumeAt - 1e-5f)
				{
					if (c.routine == null)
					{
						c.done = true;
						Call(c.owner, c.methodName, null, false);
					}
					else
						Advance(c);
				}
			}
			Routines.RemoveAll(c => c.done);
		}

		internal static void QueueDestroy(Object obj)
		{
			if (!Object.Dead(obj))
				toDestroy.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (Object.Dead(obj))
				return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken)
					Call(c, "OnDestroy", null, false);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToList())
				DestroyNow(child.gameObject);
			foreach (Component c in go.components.ToList())
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken)
					Call(c, "OnDestroy", null, false);
			foreach (Component c in go.components)
				c.destroyed = true;
			go.destroyed = true;
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
			Objects.Remove(go);
		}

		/// <summary>Instantiate: a copy of the hierarchy, each component's public fields copied, references inside it pointed at the copies.</summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasInFrame = inFrame;
			inFrame = false;
			GameObject copy = Copy(source, map, null);
			inFrame = wasInFrame;
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					foreach (FieldInfo f in Fields(pair.Key.GetType()))
					{
						// Only public fields are copied here, and a list or array held in one is
						// shared with the original. Unity also copies [SerializeField] private
						// fields and gives the copy its own lists.
						object value = f.GetValue(pair.Key);
						Object mapped;
						f.SetValue(pair.Value, value is Object && map.TryGetValue((Object)value, out mapped) ? mapped : value);
					}
			if (position.HasValue)
				copy.transform.position = position.Value;
			if (rotation.HasValue)
				copy.transform.rotation = rotation.Value;
			if (inFrame)
				foreach (Component c in map.Values.OfType<Component>().ToList())
				{
					pendingAwake.Remove(c);
					Awake(c);
				}
			return map[original];
		}

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.IsPublic)
						yield return f;
		}

		static GameObject Copy(GameObject source, Dictionary<Object, Object> map, Transform parent)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			copy.transform.parent = parent;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Skip(1))
			{
				Component made = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(made);
				if (made is Behaviour)
					((Behaviour)made).enabled = ((Behaviour)c).enabled;
				map[c] = made;
				pendingAwake.Add(made);
			}
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, map, copy.transform);
			return copy;
		}
	}
}
