/*
 * Shows and toggles the saved Music setting: a PlayerPrefs Music value of 1 means on, and any
 * other value, including an unset key read as 0, means off. The shared theme music is started or
 * stopped to match.
 */
using UnityEngine;

public class MusicButtonMainMenu : MonoBehaviour 
{
	
	public Sprite musicOn;
	public Sprite musicOff;
	
	void Awake()
	{
		if(PlayerPrefs.GetInt("Music") == 1)
		{
			GetComponent<SpriteRenderer>().sprite = musicOn;
			// The isPlaying check avoids restarting a theme that is already playing.
			if(!SoundManager.themeMusic.isPlaying)
				SoundManager.themeMusic.Play();
		}
		else
		{
			GetComponent<SpriteRenderer>().sprite = musicOff;
		}
	}
	
	void OnMouseDown () 
	{

		if(PlayerPrefs.GetInt("Music") == 1)
		{
			PlayerPrefs.SetInt("Music", 0);

			if(SoundManager.themeMusic.isPlaying)
				SoundManager.themeMusic.Stop();
			GetComponent<SpriteRenderer>().sprite = musicOff;
		}
		else
		{
			PlayerPrefs.SetInt("Music", 1);
			if(!SoundManager.themeMusic.isPlaying)
				SoundManager.themeMusic.Play();
			GetComponent<SpriteRenderer>().sprite = musicOn; 
		}
	}
}
