// Stand-in for UnityEngine.Video.VideoPlayer (Unity engine): no video is decoded. Prepare() raises
// prepareCompleted at the next frame; Play sets isPlaying; time runs with game time while playing.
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
		double mTime;
		float mPlayedAt;

		public double time
		{
			get { return mTime + (isPlaying ? Time.time - mPlayedAt : 0); }
			set { mTime = value; mPlayedAt = Time.time; }
		}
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

		public void Play() { if (!isPlaying) mPlayedAt = Time.time; isPlaying = true; }

		public void Pause() { mTime = time; isPlaying = false; }

		public void Stop() { mTime = 0; isPlaying = false; }
	}
}
