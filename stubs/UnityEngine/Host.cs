// Stand-in for the Unity engine's player loop (not Unity itself): scenes registered by the host
// program, frames of 1/60 s, messages, coroutines, destroys and level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static string[] layers = new string[32];
		public static bool mouse;
		public static KeyCode key;
		public static GameObject mouseDownOn;
		public static GameObject mouseUpOn;
		public static bool quit;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static double time;
		internal static double loadTime;
		internal static int level;
		static int frame;
		static string pendingLoad;
		static List<MonoBehaviour> toAwake;
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static Dictionary<Tuple<Type, string, Type>, MethodInfo> methods = new Dictionary<Tuple<Type, string, Type>, MethodInfo>();

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				DestroyNow(go);
			scenes.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			layers = new string[32];
			layers[0] = "Default";
			layers[1] = "TransparentFX";
			layers[2] = "Ignore Raycast";
			layers[4] = "Water";
			layers[5] = "UI";
			time = loadTime = 0;
			frame = 0;
			Time.timeScale = 1;
			pendingLoad = null;
			quit = mouse = false;
			key = KeyCode.None;
			mouseDownOn = mouseUpOn = null;
		}

		public static void AddScene(string name, Action build)
		{
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		public static void Prefab(GameObject go)
		{
			go.prefab = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children)
				Prefab(child.gameObject);
		}

		public static void Load(string name)
		{
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0)
			{
				Console.WriteLine("error: no scene " + name);
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.transform.root.gameObject.keep)
					DestroyNow(go);
			toAwake = new List<MonoBehaviour>();
			scenes[index].Value();
			List<MonoBehaviour> created = toAwake;
			toAwake = null;
			level = index;
			loadTime = time;
			Console.WriteLine("scene: " + name);
			foreach (MonoBehaviour mb in created)
				if (!mb.gameObject.prefab)
					Call(mb, "Awake", null);
			foreach (MonoBehaviour mb in created)
				if (!mb.gameObject.prefab && mb && mb.enabled && mb.gameObject.activeInHierarchy)
					StartOnce(mb);
		}

		public static void Frame()
		{
			frame++;
			time += Time.deltaTime;
			if (mouseDownOn && Clickable(mouseDownOn))
				mouseDownOn.SendMessage("OnMouseDown");
			if (mouseUpOn && Clickable(mouseUpOn))
				mouseUpOn.SendMessage("OnMouseUp");
			// FixedUpdate runs once per frame here and not at all while timeScale is 0, unlike
			// Unity, which runs it on its own fixed time step.
			if (Time.timeScale > 0)
				CallAll("FixedUpdate");
			CallAll("Update");
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.owner)
					coroutines.Remove(c);
				else if (frame > c.frame && time + 1e-6 >= c.until)
					Step(c);
			}
			CallAll("LateUpdate");
			mouse = false;
			key = KeyCode.None;
			mouseDownOn = mouseUpOn = null;
			foreach (Object o in destroyQueue.ToArray())
			{
				if (o is GameObject)
					DestroyNow((GameObject)o);
				else if (o is Component)
				{
					((Component)o).gameObject.components.Remove((Component)o);
					o.destroyed = true;
				}
			}
			destroyQueue.Clear();
			if (pendingLoad != null)
			{
				string name = pendingLoad;
				pendingLoad = null;
				Load(name);
			}
		}

		internal static void LoadLater(string name)
		{
			pendingLoad = name;
		}

		internal static void Quit()
		{
			foreach (GameObject go in Live())
				go.SendMessage("OnApplicationQuit");
			quit = true;
		}

		internal static List<GameObject> Live()
		{
			List<GameObject> live = new List<GameObject>();
			foreach (GameObject go in objects)
				if (go && go.activeInHierarchy)
					live.Add(go);
			return live;
		}

		internal static GameObject Clone(GameObject original, Transform parent)
		{
			GameObject go = new GameObject(original.name);
			go.tag = original.tag;
			go.layer = original.layer;
			go.activeSelf = original.activeSelf;
			go.transform.parent = parent;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localScale = original.transform.localScale;
			go.transform.rotation = original.transform.rotation;
			foreach (Component c in original.components)
			{
				if (c is Transform)
					continue;
				// Components are copied field by field, so a field pointing at the original or its
				// children still points there in the copy. Unity's Instantiate instead redirects
				// such references to the copy.
				Component copy = c.Clone();
				copy.gameObject = go;
				go.components.Add(copy);
			}
			foreach (Transform child in original.transform.children.ToArray())
				Clone(child.gameObject, go.transform);
			return go;
		}

		internal static void AwakeAll(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour)
					Awake((MonoBehaviour)c);
			foreach (Transform child in go.transform.children.ToArray())
				AwakeAll(child.gameObject);
		}

		internal static void Awake(MonoBehaviour mb)
		{
			if (toAwake != null)
				toAwake.Add(mb);
			else if (!mb.gameObject.prefab)
				Call(mb, "Awake", null);
		}

		internal static void Step(Coroutine c)
		{
			coroutines.Remove(c);
			try
			{
				if (!c.routine.MoveNext())
					return;
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
				return;
			}
			c.frame = frame;
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.until = wait == null ? 0 : time + wait.seconds;
			coroutines.Add(c);
		}

		internal static void Call(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = Method(mb.GetType(), name, arg);
			if (m == null)
				return;
			try
			{
				object result = m.Invoke(mb, m.GetParameters().Length == 1 ? new object[] { arg } : null);
				if (result is IEnumerator)
					mb.StartCoroutine((IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("error: " + e.InnerException.Message);
			}
		}

		static MethodInfo Method(Type type, string name, object arg)
		{
			Tuple<Type, string, Type> key = Tuple.Create(type, name, arg == null ? null : arg.GetType());
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
				return found;
			foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (m.Name != name)
					continue;
				ParameterInfo[] p = m.GetParameters();
				if (p.Length == 1 && arg != null && p[0].ParameterType.IsInstanceOfType(arg))
				{
					found = m;
					break;
				}
				if (p.Length == 0)
					found = m;
			}
			methods[key] = found;
			return found;
		}

		static void StartOnce(MonoBehaviour mb)
		{
			if (mb.started)
				return;
			mb.started = true;
			Call(mb, "Start", null);
		}

		static void CallAll(string name)
		{
			foreach (GameObject go in Live())
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb && mb.enabled && go)
					{
						StartOnce(mb);
						Call(mb, name, null);
					}
				}
		}

		static bool Clickable(GameObject go)
		{
			Collider2D c = go.GetComponent<Collider2D>();
			return c && c.enabled;
		}

		/// <summary>
		/// Marks objects destroyed without sending OnDisable or OnDestroy, which Unity sends.
		/// </summary>
		static void DestroyNow(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray())
				DestroyNow(child.gameObject);
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
			foreach (Component c in go.components)
				c.destroyed = true;
			go.destroyed = true;
			objects.Remove(go);
		}
	}
}
