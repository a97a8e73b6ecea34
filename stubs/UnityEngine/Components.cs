// Stand-in for the Unity engine (UnityEngine): the built-in components that the scripts use, kept as
// plain state that the host reads (sounds played, animation clip, particles, texture).
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public float pitch = 1f;
		public bool isPlaying;

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip clip) { Engine.sounds.Add(clip.name); }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Engine.sounds.Add(clip.name); }
	}

	/// <summary>Clips have no length here: one plays until another replaces it or Stop.</summary>
	public class Animation : Component
	{
		public string clip;

		public bool isPlaying { get { return clip != null; } }

		public void Play(string animation) { clip = animation; }

		public void CrossFade(string animation) { clip = animation; }

		public void Stop() { clip = null; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	public class Material
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	/// <summary>A sphere at its object's world position.</summary>
	public class Collider : Component
	{
		public float radius = 0.5f;
	}
}
