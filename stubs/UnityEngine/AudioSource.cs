// Stand-in for UnityEngine.AudioSource (Unity engine): silent; it keeps its settings and whether it
// is playing (a played clip stays "playing" until Stop or Pause, as clip lengths are unknown).
namespace UnityEngine
{
	public class AudioSource : AudioBehaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1f;
		public bool playOnAwake = true;
		public bool loop;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = clip != null; }

		public void Pause() { isPlaying = false; }

		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip clip) { }

		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}
}
