/*
 * Keeps one persistent sound holder across scene loads and exposes its audio sources through
 * static fields that other scripts play directly; it also sets the Sound and Music preferences to
 * 1 when they have never been saved.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
	public static SoundManager soundManager;
	
	public static AudioSource jump1;
	public static AudioSource jump2;
	public static AudioSource jump3;
	public static AudioSource land;
	public static AudioSource gameOver;
	public static AudioSource newHighScore;
	public static AudioSource popupSound;
	public static AudioSource buttonSound;
	public static AudioSource puffSound;
	public static AudioSource themeMusic;
	
	void Awake()
	{
		if(soundManager == null)
		{
			DontDestroyOnLoad(gameObject);
			soundManager = this;
		}
		else if(soundManager != this)
		{
			// A later copy destroys itself and returns before the static sources are looked up
			// again, so they stay those found by the first instance.
			Destroy(gameObject);
			return;
		}
		
		jump1 = GameObject.Find("JumpSound1").GetComponent<AudioSource>();
		jump2 = GameObject.Find("JumpSound2").GetComponent<AudioSource>();
		jump3 = GameObject.Find("JumpSound3").GetComponent<AudioSource>();
		land = GameObject.Find("LandSound").GetComponent<AudioSource>();
		gameOver = GameObject.Find("GameOverSound").GetComponent<AudioSource>();
		newHighScore = GameObject.Find("NewHighScoreSound").GetComponent<AudioSource>();
		popupSound = GameObject.Find("PopupAppearSound").GetComponent<AudioSource>();
		buttonSound = GameObject.Find("ButtonSound").GetComponent<AudioSource>();
		puffSound = GameObject.Find("PuffSound").GetComponent<AudioSource>();
		themeMusic = GameObject.Find("ThemeMusic").GetComponent<AudioSource>();
		
		// Other scripts play sounds only when these equal 1.
		if(!PlayerPrefs.HasKey("Sound"))
		{
			PlayerPrefs.SetInt("Sound", 1);
		}
		if(!PlayerPrefs.HasKey("Music"))
		{
			PlayerPrefs.SetInt("Music", 1);
		}
	}
}
