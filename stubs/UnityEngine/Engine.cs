// Stand-in for the Unity engine: the driver a host calls (not Unity API). It keeps the scene,
// steps frames (Start, Update, coroutines, OnGUI, destroys, level loads) and resets between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class InvokeEntry
		{
			internal MonoBehaviour owner;
			internal string methodName;
			internal float nextTime;
			internal float repeatRate;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		internal static bool building;
		internal static string pendingLoad;
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

		/// <summary>Builds the named scene's objects; set by the host (the scene files' part).</summary>
		public static Action<string> SceneBuilder;
		/// <summary>The scenes in build order, for LoadLevel(int).</summary>
		public static string[] Scenes = new string[0];
		/// <summary>Every line given to Debug.Log / LogError (errors start with "ERROR: ").</summary>
		public static readonly List<string> LogLines = new List<string>();
		/// <summary>Called with each new log line (the host prints it).</summary>
		public static Action<string> LogWriter;
		/// <summary>The page's part of Application.ExternalCall.</summary>
		public static Action<string, object[]> ExternalCallHandler;
		public static string LoadedLevelName = string.Empty;

		/// <summary>Clears the scene, time, input, GUI, screen, sounds and settings.</summary>
		public static void Reset()
		{
			objects.Clear();
			pendingDestroy.Clear();
			routines.Clear();
			invokes.Clear();
			pendingLoad = null;
			building = false;
			LogLines.Clear();
			LoadedLevelName = string.Empty;
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Screen.Reset();
			QualitySettings.Reset();
			AudioSource.Played.Clear();
			Physics.Reset();
			Application.platform = RuntimePlatform.WindowsPlayer;
		}

		public static IEnumerable<GameObject> LiveObjects()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && !go.isAsset) yield return go;
		}

		/// <summary>Marks a host-built object (and its children) as a prefab: never updated, never found.</summary>
		public static void MarkAsset(GameObject go)
		{
			go.isAsset = true;
			foreach (Transform child in go.transform.children) MarkAsset(child.gameObject);
		}

		/// <summary>Loads a scene now: objects not kept by DontDestroyOnLoad go, the builder runs, Awake runs.</summary>
		public static void LoadScene(string sceneName)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && !Kept(go)) DestroyNow(go);
			objects.RemoveAll(go => go.destroyed);
			building = true;
			try { SceneBuilder?.Invoke(sceneName); }
			finally { building = false; }
			LoadedLevelName = sceneName;
			List<MonoBehaviour> fresh = new List<MonoBehaviour>();
			foreach (GameObject go in LiveObjects())
				foreach (Component c in go.components)
					if (c is MonoBehaviour mb && !mb.hasAwoken) fresh.Add(mb);
			Awaken(fresh);
			ProcessDestroys();
		}

		static bool Kept(GameObject go)
		{
			for (Transform t = go.transform; t != null; t = t.parent)
				if (t.gameObject.keepOnLoad) return true;
			return go.isAsset;
		}

		/// <summary>Runs one frame of the given length in seconds.</summary>
		public static void Step(float seconds)
		{
			Time.Advance(seconds);
			Input.BeginFrame();
			Physics.Step(Time.deltaTime);
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.hasStarted || !mb.enabled || mb.destroyed) continue;
				mb.hasStarted = true;
				Call(mb, "Start");
			}
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.hasStarted && mb.enabled && !mb.destroyed) Call(mb, "Update");
			ResumeRoutines(seconds);
			RunInvokes();
			foreach (GameObject go in LiveObjects())
				foreach (Component c in go.components.ToArray())
					if (!(c is MonoBehaviour) && !c.destroyed) c.Tick(Time.deltaTime);
			GUI.BeginFrame();
			// OnGUI runs once per behaviour each frame, between GUI.BeginFrame and EndFrame. Unity
			// calls it several times a frame, once for each GUI event such as layout and repaint,
			// so code that counts OnGUI calls sees fewer here.
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.hasStarted && mb.enabled && !mb.destroyed) Call(mb, "OnGUI");
			GUI.EndFrame();
			ProcessDestroys();
			if (pendingLoad != null)
			{
				string scene = pendingLoad;
				pendingLoad = null;
				LoadScene(scene);
			}
			Input.EndFrame();
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in LiveObjects())
				foreach (Component c in go.components)
					if (c is MonoBehaviour mb && mb.hasAwoken) all.Add(mb);
			return all;
		}

		internal static void Awaken(List<MonoBehaviour> fresh)
		{
			foreach (MonoBehaviour mb in fresh)
			{
				if (mb.hasAwoken || mb.destroyed) continue;
				mb.hasAwoken = true;
				Call(mb, "Awake");
			}
		}

		/// <summary>Calls a lifecycle or message method by name on a behaviour, if it has one.</summary>
		internal static void Call(MonoBehaviour mb, string methodName, params object[] args)
		{
			MethodInfo method = FindMethod(mb.GetType(), methodName);
			if (method == null) return;
			object result = Invoke(mb, method, method.GetParameters().Length == 0 ? null : args);
			if (result is IEnumerator routine) StartRoutine(mb, routine, null);
		}

		internal static MethodInfo FindMethod(Type type, string methodName)
		{
			MethodInfo[] found = FindMethods(type, methodName);
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>Finds a method by name (any access), preferring an overload that takes the given value.</summary>
		internal static MethodInfo FindMethod(Type type, string methodName, object value)
		{
			MethodInfo fallback = null;
			foreach (MethodInfo m in FindMethods(type, methodName))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && value != null && ps[0].ParameterType.IsInstanceOfType(value)) return m;
				if (fallback == null) fallback = m;
			}
			return fallback;
		}

		static MethodInfo[] FindMethods(Type type, string methodName)
		{
			if (methodCache.TryGetValue((type, methodName), out MethodInfo[] cached)) return cached;
			List<MethodInfo> found = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == methodName && m.GetParameters().Length <= 1) found.Add(m);
			methodCache[(type, methodName)] = found.ToArray();
			return found.ToArray();
		}

		/// <summary>Invokes game code; an exception is logged and the frame goes on, as in the player.</summary>
		internal static object Invoke(object target, MethodInfo method, object[] args)
		{
			try { return method.Invoke(target, args); }
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { routine = routine, owner = owner, methodName = methodName };
			routines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more || c.done)
			{
				c.done = true;
				return;
			}
			object current = c.routine.Current;
			// WaitForSeconds becomes the Time.time at which it ends, so any float yielded is read
			// as a deadline. A script that yields a bare 2f waits here until Time.time reaches 2,
			// while Unity resumes it after one frame for any plain value.
			if (current is WaitForSeconds wait) current = Time.time + wait.seconds;
			c.waitingFor = current;
			c.yieldFrame = Time.frameCount;
		}

		static void ResumeRoutines(float frameSeconds)
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.waitingFor is WWW download && !c.done) download.WaitFrame(frameSeconds);
				if (c.done) continue;
				if (c.owner.destroyed || c.owner.gameObject.destroyed) { c.done = true; continue; }
				if (c.yieldFrame >= Time.frameCount) continue;
				object w = c.waitingFor;
				bool ready = w == null
					|| (w is float until && Time.time >= until)
					|| (w is WWW www && www.isDone)
					|| (w is Coroutine inner && inner.done)
					|| !(w is float || w is WWW || w is Coroutine);
				if (ready) Advance(c);
			}
			routines.RemoveAll(c => c.done);
		}

		internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
		{
			invokes.Add(new InvokeEntry { owner = owner, methodName = methodName, nextTime = Time.time + time, repeatRate = repeatRate });
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry entry in invokes.ToArray())
			{
				if (entry.owner.destroyed || entry.owner.gameObject.destroyed) { invokes.Remove(entry); continue; }
				if (Time.time < entry.nextTime) continue;
				if (entry.repeatRate < 0) invokes.Remove(entry);
				else entry.nextTime += entry.repeatRate;
				Call(entry.owner, entry.methodName);
			}
		}

		static void ProcessDestroys()
		{
			while (pendingDestroy.Count > 0)
			{
				Object[] batch = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object obj in batch)
				{
					if (obj is GameObject go) DestroyNow(go);
					else if (obj is Component c && !c.destroyed)
					{
						if (c is MonoBehaviour mb && mb.hasAwoken) Call(mb, "OnDestroy");
						c.destroyed = true;
						c.gameObject.components.Remove(c);
					}
				}
			}
			objects.RemoveAll(go => go.destroyed);
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			go.destroyed = true;
			foreach (Component c in go.components)
			{
				if (c is MonoBehaviour mb && mb.hasAwoken) Call(mb, "OnDestroy");
				c.destroyed = true;
			}
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			if (go.transform.parent != null) go.transform.SetParentLocal(null);
		}

		/// <summary>Points every reference a clone holds to an object of the copied hierarchy at its copy.</summary>
		internal static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(c);
					if (value is Object o)
					{
						if (map.TryGetValue(o, out Object copy)) f.SetValue(c, copy);
					}
					else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
					{
						Array fresh = (Array)array.Clone();
						for (int i = 0; i < fresh.Length; i++)
							if (fresh.GetValue(i) is Object e && map.TryGetValue(e, out Object ec)) fresh.SetValue(ec, i);
						f.SetValue(c, fresh);
					}
					else if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
					{
						IList fresh = (IList)Activator.CreateInstance(value.GetType());
						foreach (object e in list) fresh.Add(e is Object eo && map.TryGetValue(eo, out Object ec) ? ec : e);
						f.SetValue(c, fresh);
					}
				}
			}
		}
	}
}
