// Stand-in for the Unity engine's player loop: scenes, frames, messages, coroutines, destruction,
// instantiation and a physics step with triggers. The host program drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		private class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public double until;
			public int frame;
			public bool stopped;
		}

		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string level;
		public static int frameCount;
		internal static string pendingLevel;
		private static double time;
		private static bool loading;
		private static readonly List<Routine> routines = new List<Routine>();
		private static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
		private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// Builds objects as a scene file holds them, then wakes the active ones.
		public static void Build(Action build)
		{
			loading = true;
			build();
			loading = false;
			foreach (GameObject g in objects.ToList())
				Wake(g);
		}

		// Destroys the scene's objects and builds the scene registered under that name.
		public static void Load(string name)
		{
			foreach (GameObject g in objects.ToList())
				Kill(g);
			routines.Clear();
			doomed.Clear();
			touching.Clear();
			level = name;
			Build(scenes[name]);
		}

		// Takes an object out of the scene, as a prefab or another asset.
		public static void Asset(GameObject prefab)
		{
			objects.Remove(prefab);
			foreach (Transform child in prefab.transform.children)
				Asset(child.gameObject);
		}

		// One frame of 1/50 s times Time.timeScale.
		public static void Frame()
		{
			frameCount++;
			// Every frame lasts a fixed 0.02 s of game time, unlike Unity, where deltaTime follows
			// real time.
			Time.deltaTime = 0.02f * Time.timeScale;
			time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && Live(b))
				{
					b.started = true;
					Call(b, "Start");
				}
			if (Time.deltaTime > 0)
				Physics(Time.deltaTime);
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && Live(b))
					Call(b, "Update");
			foreach (Routine r in routines.ToList())
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
					r.stopped = true;
				else if (!r.stopped && r.frame < frameCount && time >= r.until - 0.0001f)
					Step(r);
			routines.RemoveAll(r => r.stopped);
			foreach (var d in doomed.ToList())
				if (d.at <= time + 0.0001f)
				{
					doomed.Remove(d);
					Kill(d.obj);
				}
			Input.keyDown = KeyCode.None;
			Input.mouseUp = false;
			if (pendingLevel != null)
			{
				string name = pendingLevel;
				pendingLevel = null;
				Load(name);
			}
		}

		private static List<MonoBehaviour> Behaviours()
		{
			return objects.Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<MonoBehaviour>())
				.Where(b => b.born < frameCount).ToList();
		}

		private static bool Live(Behaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		private static void Physics(float dt)
		{
			List<GameObject> active = objects.Where(g => g.activeInHierarchy).ToList();
			foreach (GameObject g in active)
			{
				Rigidbody body = g.rigidbody;
				if (body == null)
					continue;
				// No gravity is applied, while a Unity Rigidbody falls under gravity by default.
				body.velocity += body.force * (dt / body.mass);
				body.force = Vector3.zero;
				g.transform.position += body.velocity * dt;
			}
			List<Collider> colliders = active.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
			var now = new List<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Vector3 d = a.transform.position - b.transform.position, e = a.extents + b.extents;
					// Only x and y overlap counts and only pairs with a trigger are seen; Unity
					// also tests depth and pushes solid colliders apart.
					if ((a.isTrigger || b.isTrigger) && Math.Abs(d.x) < e.x && Math.Abs(d.y) < e.y)
						now.Add((a, b));
				}
			foreach (var (a, b) in now)
			{
				bool enter = !touching.Contains((a, b));
				foreach (string message in enter ? new[] { "OnTriggerEnter", "OnTriggerStay" } : new[] { "OnTriggerStay" })
					if (a && b && a.enabled && b.enabled && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
					{
						Send(a.gameObject, message, b);
						Send(b.gameObject, message, a);
					}
			}
			// Pairs that stop touching get no OnTriggerExit here, which Unity would send.
			touching = new HashSet<(Collider, Collider)>(now);
		}

		internal static void Send(GameObject g, string methodName, object value)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				Call(b, methodName, value);
		}

		// Calls a method of a behaviour by name, private ones too, with no argument or one.
		internal static object Call(MonoBehaviour b, string methodName, object value = null)
		{
			Type type = b.GetType();
			if (!methods.TryGetValue((type, methodName), out MethodInfo m))
			{
				for (Type t = type; m == null && t != null; t = t.BaseType)
					m = t.GetMethod(methodName, Members);
				methods[(type, methodName)] = m;
			}
			return m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
		}

		internal static void Wake(GameObject g)
		{
			if (loading || !g.activeInHierarchy || !objects.Contains(g))
				return;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				if (!b.awoken)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
			foreach (Transform child in g.transform.children.ToList())
				Wake(child.gameObject);
		}

		internal static void Run(MonoBehaviour owner, IEnumerator body, string name)
		{
			Routine r = new Routine { owner = owner, body = body, name = name };
			routines.Add(r);
			Step(r);
		}

		private static void Step(Routine r)
		{
			r.frame = frameCount;
			if (!r.body.MoveNext())
				r.stopped = true;
			else if (r.body.Current is WaitForSeconds wait)
				r.until = time + wait.seconds;
			else
				r.until = time;
		}

		internal static void Stop(MonoBehaviour owner, string name)
		{
			foreach (Routine r in routines)
				if (r.owner == owner && r.name == name)
					r.stopped = true;
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj != null)
				doomed.Add((obj, time + t));
		}

		private static void Kill(Object obj)
		{
			if (obj.destroyed)
				return;
			if (obj is GameObject g)
			{
				g.transform.parent = null;
				Kill(g.transform);
				foreach (Component c in g.components.ToList())
					Kill(c);
				foreach (Transform child in g.transform.children.ToList())
					Kill(child.gameObject);
				objects.Remove(g);
			}
			else if (obj is Component c)
				c.gameObject.components.Remove(c);
			obj.destroyed = true;
		}

		// Clones an object with its children and components, their serialized fields copied and
		// references into the cloned hierarchy pointed at the clones, then wakes the clone.
		internal static GameObject Clone(GameObject original, Vector3? position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(original, null, map);
			foreach (var (from, to) in map)
				for (Type t = from.GetType(); t != typeof(Component) && to is Component; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(Members))
						if (f.IsPublic && !f.IsInitOnly || f.IsDefined(typeof(SerializeField)))
						{
							object value = f.GetValue(from);
							if (value is Object o && map.TryGetValue(o, out Object clone))
								value = clone;
							f.SetValue(to, value);
						}
			root.name = original.name + "(Clone)";
			if (position != null)
			{
				root.transform.position = position.Value;
				root.transform.rotation = rotation;
			}
			Wake(root);
			return root;
		}

		private static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
			copy.transform.parent = parent;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components)
			{
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in original.transform.children)
				CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}
	}
}
