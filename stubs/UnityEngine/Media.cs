// Stand-ins for audio, Animation, Rigidbody, MeshRenderer and Font: state only, nothing plays or draws.
namespace UnityEngine
{
	public class AudioClip : Object { }

	public class Font : Object { }

	public class AudioListener : Behaviour { }

	public class MeshRenderer : Behaviour { }

	public class AudioSource : Behaviour
	{
		public bool mute;
		public bool isPlaying;
		float level = 1;

		public float volume
		{
			get { return level; }
			set { level = Mathf.Clamp01(value); }
		}

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip clip) { }
	}

	public class Animation : Behaviour
	{
		public void Play() { }

		public void Play(string animation) { }

		public void Stop() { }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}
}
