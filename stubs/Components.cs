// Stand-in for the Unity engine's components and assets (not the engine itself): nothing is drawn or heard; each keeps
// the state that the game's scripts set and read. Only the members that the scripts and the start call.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationState
	{
		public float speed = 1f;
		public float length = 1f;
		internal float time;
	}

	// Clips by name; the one started last plays until it has run its length at its speed.
	public class Animation : Behaviour
	{
		public readonly Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationState this[string name] => clips.TryGetValue(name, out var state) ? state : null;

		public void CrossFade(string animation, float fadeLength)
		{
			if (animation == null || !clips.ContainsKey(animation) || IsPlaying(animation)) return;
			playing = animation;
			clips[animation].time = 0;
		}

		public bool IsPlaying(string name) { return name != null && name == playing && clips[name].time < clips[name].length; }
		public void Stop() { playing = null; }
		internal void Advance() { if (playing != null) clips[playing].time += Time.deltaTime * clips[playing].speed; }
	}

	public enum RigidbodyConstraints { None = 0, FreezePositionY = 4 }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public RigidbodyConstraints constraints;
	}

	public class Collider : Component { }

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	// A plain perspective camera with a vertical field of view of 60 degrees.
	public class Camera : Behaviour
	{
		const float halfHeight = 0.57735f; // tan(30 degrees)
		static float HalfWidth => halfHeight * Screen.width / Screen.height;

		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

		public Ray ScreenPointToRay(Vector3 position)
		{
			var local = new Vector3((position.x / Screen.width * 2 - 1) * HalfWidth, (position.y / Screen.height * 2 - 1) * halfHeight, 1);
			return new Ray(transform.position, transform.rotation * local);
		}

		// x and y in pixels from the bottom left, z the depth in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((local.x / local.z / HalfWidth + 1) / 2 * Screen.width, (local.y / local.z / halfHeight + 1) / 2 * Screen.height, local.z);
		}
	}
}
