using UnityEngine;

// Plays the clips in Resources/Audio: music on one source, sounds on the other.
public class AudioManager : MonoBehaviour {
	static AudioSource music, sound;

	void Awake() {
		music = gameObject.AddComponent<AudioSource>();
		sound = gameObject.AddComponent<AudioSource>();
	}

	static AudioClip Clip(string name) {
		return Resources.Load("Audio/" + name, typeof(AudioClip)) as AudioClip;
	}

	// over: plays the clip over what is playing instead of replacing it.
	public static void PlaySound(string name, bool loop = false, bool over = false) {
		if (over) {
			sound.PlayOneShot(Clip(name));
			return;
		}
		sound.clip = Clip(name);
		sound.loop = loop;
		sound.Play();
	}

	public static void PlayMusic(string name, bool loop) {
		music.clip = Clip(name);
		music.loop = loop;
		music.Play();
	}

	public static void StopSound() {
		sound.Stop();
	}

	public static void StopMusic() {
		music.Stop();
	}

	public static void SetMusicMute(bool mute) {
		music.mute = mute;
	}

	public static void SetSoundMute(bool mute) {
		sound.mute = mute;
	}
}
