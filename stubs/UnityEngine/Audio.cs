// Stand-in for UnityEngine's AudioSource and AudioListener (Unity is not on this machine): no sound is made; a source
// keeps its clip, loop and mute settings.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool mute { get; set; }

		public void Play() { }
		public void Stop() { }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public static class AudioListener
	{
		public static bool pause { get; set; }
	}
}
