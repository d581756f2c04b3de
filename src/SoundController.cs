using UnityEngine;

/// <summary>
/// Lives across scenes and plays the game's sounds: the clicks while PlayerPrefs SoundBool is 1,
/// the looping music while MusicBool is 1.
/// </summary>
public class SoundController : MonoBehaviour {
	public static SoundController Static;
	public AudioSource ClickSound;
	public AudioSource CharAppearSound;
	public AudioSource CharDisppearSound;
	public AudioSource LevelSelSound;
	public AudioSource BgMusic;
	void Awake () {
		Static = this;
		DontDestroyOnLoad(gameObject);
	}
	public void PlayClickSound(){
		PlaySound(ClickSound);
	}
	public void CharAppear(){
		PlaySound(CharAppearSound);
	}
	public void CharDisppear(){
		PlaySound(CharDisppearSound);
	}
	public void LevelSelBtn(){
		PlaySound(LevelSelSound);
	}
	public void PlayBg(){
		// The menu calls this each time it opens; music already playing goes on.
		if(PlayerPrefs.GetInt("MusicBool") == 1 && !BgMusic.isPlaying){
			BgMusic.loop = true;
			BgMusic.Play();
		}
	}
	void PlaySound(AudioSource Sound){
		if(PlayerPrefs.GetInt("SoundBool") == 1){
			Sound.Play();
		}
	}
}
