// Stand-in for Unity's AudioClip and AudioSource (the Unity engine is not available here): a
// source plays for its clip's length on real time (audio ignores timeScale), or loops; nothing
// is heard; the screen text lists the playing sources.
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute;
		float startTime = -1f;

		// The screen text lists what is heard: each playing, unmuted source.
		static AudioSource()
		{
			Engine.ScreenProviders.Add(() => Engine.FindObjects(typeof(AudioSource)).Cast<AudioSource>()
				.Where(a => a.enabled && !a.mute && a.isPlaying).Select(a => "sound " + a.clip.name));
		}

		public void Play() { startTime = Time.realtimeSinceStartup; }
		public void Stop() { startTime = -1f; }
		public bool isPlaying
		{
			get { return startTime >= 0 && clip != null && (loop || Time.realtimeSinceStartup - startTime < clip.length); }
		}
	}
}
