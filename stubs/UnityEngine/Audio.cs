// Stand-in for UnityEngine's AudioSource and AudioListener (Unity is not on this machine): no sound is made; a source
// keeps its clip, loop, mute and volume settings and whether it is playing.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool mute { get; set; }
		public float volume { get; set; } = 1f;
		public bool isPlaying { get; private set; }

		// The last one-shot clip played at a point (PlayClipAtPoint), for the host and tests to read.
		public static AudioClip lastClipAtPoint { get; private set; }

		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { lastClipAtPoint = clip; }
	}

	public static class AudioListener
	{
		public static bool pause { get; set; }
		public static float volume { get; set; } = 1f;
	}
}
