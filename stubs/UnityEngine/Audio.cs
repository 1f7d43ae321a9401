// Stands in for Unity's engine (UnityEngine): AudioClip, AudioSource and the audio filters. No sound: a source keeps
// its settings and plays its clip on in time, so `time`, `isPlaying` and the end of a clip behave as in Unity
// (a MonoBehaviour only to get the engine's Update each frame).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		// seconds; the art is missing, so a clip lasts what the scene gives it (0 for a blank one)
		public float length { get; set; }
	}

	public class AudioSource : MonoBehaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public float pitch { get; set; } = 1;
		public bool loop { get; set; }
		public float time { get; set; }
		public bool isPlaying { get; private set; }
		AudioClip shot;
		float shotLeft;

		public void Play() { time = 0; isPlaying = clip != null; }
		public void Stop() { time = 0; isPlaying = false; }
		// a one-shot plays over the source's own clip for its length
		public void PlayOneShot(AudioClip clip, float volumeScale) { shot = clip; shotLeft = clip == null ? 0 : clip.length; }

		// sound goes on in real time, whatever the time scale
		void Update()
		{
			shotLeft -= Time.unscaledDeltaTime * pitch;
			if (!isPlaying || clip == null) return;
			time += Time.unscaledDeltaTime * pitch;
			if (time < clip.length) return;
			if (loop && clip.length > 0) time %= clip.length;
			else Stop();
		}

		// a source at volume 0 is silent, so it shows nothing
		internal override string ShowText()
		{
			if (volume == 0) return null;
			string s = isPlaying && clip != null ? "plays " + clip.name : null, one = shotLeft > 0 ? "plays " + shot.name : null;
			return s == null ? one : one == null ? s : s + ", " + one;
		}
	}

	public class AudioReverbFilter : Behaviour { }

	public class AudioLowPassFilter : Behaviour { }
}
