using UnityEngine;

/*
 * SingletonBackgroundMusic
 * The one background music player, kept through every scene. The saved music setting is
 * applied at start; turning music off stops it, turning it on plays it again.
 */
public class SingletonBackgroundMusic : MonoBehaviour
{
	public static SingletonBackgroundMusic Instance;
	
	private bool bPlayMusic = true;
	
	void Awake() {
		if (Instance != null && Instance != this) {
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	void Start() {
		XmlDataManager xmlManager = FindObjectOfType(typeof(XmlDataManager)) as XmlDataManager;
		if (xmlManager != null && xmlManager.GetUserSettings() != null) {
			bPlayMusic = xmlManager.GetUserSettings().Music;
		}
		SetBoolPlayMusic(bPlayMusic);
	}
	
	public bool GetBoolPlayMusic() {
		return bPlayMusic;
	}
	
	public void SetBoolPlayMusic(bool b) {
		bPlayMusic = b;
		if (audio == null) return;
		if (b) {
			audio.loop = true;
			audio.Play();
		} else {
			audio.Stop();
		}
	}
}
