// Stand-in for the Unity engine's value types and static services: vectors, colours, time,
// random numbers, input and the application, whose state the host program sets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		/// <summary>
		/// Quaternion here has no components at all, so identity carries no rotation values, unlike
		/// Unity, whose identity is (0, 0, 0, 1).
		/// </summary>
		public Vector3(float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1); } }
		public static Vector3 down { get { return new Vector3(0, -1); } }
		public static Vector3 left { get { return new Vector3(-1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime = 0.02f;
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Random
	{
		private static System.Random generator = new System.Random(0);

		public static int seed { set { generator = new System.Random(value); } }

		public static int Range(int min, int max)
		{
			return max > min ? generator.Next(min, max) : min;
		}

		/// <summary>
		/// NextDouble stays below 1, so this stub never returns max, whereas Unity's float Range
		/// can return max.
		/// </summary>
		public static float Range(float min, float max)
		{
			return min + (float)generator.NextDouble() * (max - min);
		}
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sign(float f) { return f >= 0 ? 1 : -1; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	// The host sets the input of the frame to come; a key press or a button release lasts one frame.
	public static class Input
	{
		public static float horizontal;
		public static Vector3 acceleration;
		public static KeyCode keyDown;
		public static bool mouseUp;

		/// <summary>
		/// Any axis name but "Horizontal" reads 0 in this stub, whereas Unity reads the named axis
		/// from its input settings.
		/// </summary>
		public static float GetAxis(string axisName) { return axisName == "Horizontal" ? horizontal : 0; }
		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == keyDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;

		public static void LoadLevel(string name)
		{
			Host.pendingLevel = name;
		}
	}

	public static class Resources
	{
		private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		public static void Add(string path, GameObject prefab)
		{
			prefabs[path] = prefab;
			Host.Asset(prefab);
		}

		public static Object Load(string path)
		{
			return prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			return prefabs.Where(p => p.Key.StartsWith(path + "/")).Select(p => p.Value)
				.OrderBy(p => p.name, StringComparer.Ordinal).OfType<T>().ToArray();
		}
	}

	public class SerializeField : Attribute
	{
	}

	public class HideInInspector : Attribute
	{
	}

	public enum KeyCode { None, Escape }

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public enum Space { World, Self }
}
