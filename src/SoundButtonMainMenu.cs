/*
 * Shows and toggles the saved Sound setting, which the buttons check before playing clicks; 1
 * means on, and any other value, unset included, means off.
 */
using UnityEngine;

public class SoundButtonMainMenu : MonoBehaviour 
{

	public Sprite soundOn;
	public Sprite soundOff;
	
	void Awake() 
	{
		if(PlayerPrefs.GetInt("Sound") == 1)
		{
			GetComponent<SpriteRenderer>().sprite = soundOn;
		}
		else
		{
			GetComponent<SpriteRenderer>().sprite = soundOff;
		}
	}

	void OnMouseDown () 
	{
		if(PlayerPrefs.GetInt("Sound") == 1)
		{
			PlayerPrefs.SetInt("Sound", 0);
			GetComponent<SpriteRenderer>().sprite = soundOff;
		}
		else
		{
			PlayerPrefs.SetInt("Sound", 1);
			GetComponent<SpriteRenderer>().sprite = soundOn; 
		}
	}
}
