// Stand-in for the Unity engine: audio clips are named placeholders with a length, and a source
// counts as playing for its clip's length in game time.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1f;
		float endTime = -1f;

		public bool isPlaying
		{
			get { return clip != null && Time.time < endTime; }
		}

		public void Play()
		{
			endTime = Time.time + (clip == null ? 0f : clip.length);
		}

		public void Stop()
		{
			endTime = -1f;
		}
	}
}
