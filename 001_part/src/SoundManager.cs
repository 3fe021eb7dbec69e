using System.Collections.Generic;
using UnityEngine;

/*
 * SoundManager
 * Holds the game's sound clips and plays them by their name, each on its own AudioSource.
 * The saved sound setting is applied at start; while sound is off nothing is played.
 * A pause mutes the sounds playing then; a sound started afterwards is heard.
 */
public class SoundManager : MonoBehaviour
{
	public AudioClip LevelAmbient;
	public AudioClip GamestartCountdown;
	public AudioClip TossPaper;
	public AudioClip Hit_Bin;
	public AudioClip Lost;
	public AudioClip WonQuest;
	public AudioClip ButtonClick;
	public AudioClip FreeplayGameEnd;
	public AudioClip HitObjectSound;
	public AudioClip LevelFan;
	public AudioClip WonStar;
	public AudioClip WonTrophy;
	
	private bool bPlaySound = true;
	private Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();
	
	void Start() {
		XmlDataManager xmlManager = FindObjectOfType(typeof(XmlDataManager)) as XmlDataManager;
		if (xmlManager != null && xmlManager.GetUserSettings() != null) {
			SetBoolPlaySound(xmlManager.GetUserSettings().Sound);
		}
	}
	
	private AudioClip GetClip(string clipName) {
		foreach (AudioClip clip in new AudioClip[] {LevelAmbient, GamestartCountdown, TossPaper, Hit_Bin, Lost, WonQuest,
			ButtonClick, FreeplayGameEnd, HitObjectSound, LevelFan, WonStar, WonTrophy}) {
			if (clip != null && clip.name == clipName) return clip;
		}
		return null;
	}
	
	public void PlaySound(string clipName, bool loop) {
		AudioClip clip = GetClip(clipName);
		if (!bPlaySound || clip == null) return;
		
		AudioSource source;
		if (!sources.TryGetValue(clipName, out source)) {
			source = gameObject.AddComponent<AudioSource>();
			sources[clipName] = source;
		}
		source.clip = clip;
		source.loop = loop;
		source.mute = false;
		source.Play();
	}
	
	public void StopSound(string clipName) {
		AudioSource source;
		if (sources.TryGetValue(clipName, out source)) source.Stop();
	}
	
	public bool IsThisSoundPlaying(string clipName) {
		AudioSource source;
		return sources.TryGetValue(clipName, out source) && source.isPlaying;
	}
	
	public void SetBoolPauseSound(bool b) {
		foreach (AudioSource source in sources.Values) source.mute = b;
	}
	
	public bool GetBoolPlaySound() {
		return bPlaySound;
	}
	
	public void SetBoolPlaySound(bool b) {
		bPlaySound = b;
		if (!b) {
			foreach (AudioSource source in sources.Values) source.Stop();
		}
	}
}
