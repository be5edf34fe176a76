// Stand-in for the Unity engine's built-in components and assets: physics bodies and colliders,
// renderers, particle systems, textures and audio (which prints the clip it plays). Nothing is drawn.
using System;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;
		internal Vector3 force;

		public void AddForce(Vector3 f)
		{
			force += f;
		}
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal abstract Vector3 extents { get; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal override Vector3 extents { get { return size * 0.5f; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override Vector3 extents { get { return new Vector3(radius, radius, radius); } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class TrailRenderer : Renderer
	{
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;
	}

	public class Texture : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;

		public void Play()
		{
			Console.WriteLine("audio: plays " + clip.name);
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			Console.WriteLine("audio: plays " + oneShot.name);
		}
	}
}
