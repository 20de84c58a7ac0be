using UnityEngine;

/// <summary>
/// Plays the menu sounds, one AudioSource each, and is kept across scenes.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager Instance;

	public AudioSource soundClick, backgroundMenuMusic, backgroundMusic, soundClickOnClockInMenu, soundMenusScroll, soundLevelUnlock;

	void Awake () {
		if (Instance) { DestroyImmediate (gameObject); return; }
		DontDestroyOnLoad (gameObject);
		Instance = this;
	}

	public void SoundClickPlay () { soundClick.Play (); }

	public void BackgroundMenuMusicPlay () { backgroundMenuMusic.Play (); }

	/// <summary>
	/// Stops the in-game music.
	/// </summary>
	public void BackgroundMusicStop () { backgroundMusic.Stop (); }

	public void SoundClickOnClockInMenu () { soundClickOnClockInMenu.Play (); }

	public void SoundMenusScroll () { soundMenusScroll.Play (); }

	public void SoundLevelUnlock () { soundLevelUnlock.Play (); }
}
