using UnityEngine;

namespace EduUtils.Sound
{
	/// <summary>
	/// Plays the games' sounds through AudioSources on one object.
	/// </summary>
	public class SoundManager
	{
		static SoundManager instance;
		GameObject speaker;

		/// <summary>
		/// Drops the last game's sounds.
		/// </summary>
		public static void reset ()
		{
			if (instance != null)
				Object.Destroy (instance.speaker);
			instance = null;
		}

		public static SoundManager getInstance ()
		{
			if (instance == null)
				instance = new SoundManager { speaker = new GameObject ("SoundManager") };
			return instance;
		}

		/// <summary>
		/// group: "BACKGROUND", "SFX" or "VOICE".
		/// </summary>
		public SoundClip addSound (AudioClip clip, string group)
		{
			return new SoundClip { clip = clip };
		}

		public AudibleSound Play (SoundClip clip)
		{
			AudioSource source = speaker.AddComponent<AudioSource> ();
			source.clip = clip.clip;
			source.volume = clip.RelativeVolume;
			source.Play ();
			return new AudibleSound { source = source };
		}
	}

	public class SoundClip
	{
		internal AudioClip clip;
		/// <summary>
		/// Its playback volume.
		/// </summary>
		public float RelativeVolume = 1;
	}

	public class AudibleSound
	{
		internal AudioSource source;

		public bool loop { get { return source.loop; } set { source.loop = value; } }

		public bool isPlaying { get { return source.isPlaying; } }

		/// <summary>
		/// The clip's length in seconds.
		/// </summary>
		public float Length { get { return source.clip.length; } }

		public void Play ()
		{
			source.Play ();
		}
	}
}
