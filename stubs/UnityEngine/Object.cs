// Stand-in for the Unity engine (not Unity itself): its objects, game objects and components,
// enough to run the game's scripts the way Unity does. Host.cs runs the frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public static void Destroy(Object obj, float t = 0)
		{
			Host.Destroy(obj, t);
		}

		public static Object Instantiate(Object original)
		{
			// Only game objects can be cloned here; Unity also instantiates a component and
			// returns its copy.
			return Host.Clone((GameObject)original, null, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Host.Clone((GameObject)original, position, rotation);
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Host.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get; internal set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active
		{
			get { return activeSelf; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			// Only a pending Awake runs here; Unity also sends OnEnable or OnDisable.
			Host.Wake(this);
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component
		{
			if (transform is T t)
				return t;
			return components.OfType<T>().FirstOrDefault(c => !c.destroyed);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			Host.Wake(this);
			return c;
		}

		/// <summary>
		/// options is ignored and a missing receiver passes silently, where Unity's default
		/// RequireReceiver reports an error.
		/// </summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = 0)
		{
			if (activeInHierarchy)
				Host.Send(this, methodName, value);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessageUpwards(string methodName, SendMessageOptions options = 0)
		{
			for (Transform t = transform; t != null; t = t.parent)
				t.gameObject.SendMessage(methodName);
		}

		public static GameObject Find(string name)
		{
			return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public Renderer renderer { get { return gameObject.renderer; } }

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = 0)
		{
			gameObject.SendMessage(methodName, value, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			gameObject.SendMessage(methodName, options);
		}

		public void SendMessageUpwards(string methodName, SendMessageOptions options = 0)
		{
			gameObject.SendMessageUpwards(methodName, options);
		}
	}

	public class Transform : Component
	{
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position
		{
			// Only the parent's position is added; parent rotation and scale are ignored, unlike
			// Unity.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			// relativeTo is ignored and the move is always along world axes, while Unity's default
			// Space.Self follows the object's rotation.
			position += translation;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal int born = Host.frameCount;

		public void StartCoroutine(IEnumerator routine)
		{
			Host.Run(this, routine, null);
		}

		public void StartCoroutine(string methodName, object value = null)
		{
			Host.Run(this, (IEnumerator)Host.Call(this, methodName, value), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Host.Stop(this, methodName);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.Run(this, Repeat(methodName, time, repeatRate), "Invoke " + methodName);
		}

		public void CancelInvoke(string methodName)
		{
			Host.Stop(this, "Invoke " + methodName);
		}

		private IEnumerator Repeat(string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			while (true)
			{
				Host.Call(this, methodName);
				yield return new WaitForSeconds(repeatRate);
			}
		}
	}
}
