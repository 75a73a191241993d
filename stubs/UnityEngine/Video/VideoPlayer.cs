// Stand-in for UnityEngine.Video.VideoPlayer (Unity engine): no video is decoded. Prepare() raises
// prepareCompleted at the next frame; Play sets isPlaying; time stays 0.
using UnityEngine.StandIn;

namespace UnityEngine.Video
{
	public sealed class VideoPlayer : Behaviour
	{
		public delegate void EventHandler(VideoPlayer source);

		public event EventHandler prepareCompleted;

		public string url;
		public VideoSource source;
		public bool playOnAwake = true;
		public bool skipOnDrop = true;
		public ushort controlledAudioTrackCount;
		public VideoAudioOutputMode audioOutputMode = VideoAudioOutputMode.Direct;

		public Texture texture { get; private set; }
		public double time { get; set; }
		public bool isPrepared { get; private set; }
		public bool isPlaying { get; private set; }

		public void EnableAudioTrack(ushort trackIndex, bool enabled) { }

		public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { }

		public void Prepare()
		{
			Runtime.Post(() =>
			{
				if (this == null)
					return;
				isPrepared = true;
				if (texture == null)
					texture = new Texture { width = 720, height = 1280 };
				if (prepareCompleted != null)
					prepareCompleted(this);
			});
		}

		public void Play() { isPlaying = true; }

		public void Pause() { isPlaying = false; }

		public void Stop() { isPlaying = false; }
	}
}
