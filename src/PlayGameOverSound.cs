/*
 * Saves a score that beats HighScore, then plays the Fireworks particles and, with sound on, the
 * high-score sound.
 */
using UnityEngine;

public class PlayGameOverSound : MonoBehaviour 
{
	void PlayHighScoreSound()
	{
		if(GlobalVariables.score > PlayerPrefs.GetInt("HighScore"))
		{
			PlayerPrefs.SetInt("HighScore" , GlobalVariables.score);
			GameObject.Find("Fireworks").particleSystem.Play();

			if(PlayerPrefs.GetInt("Sound") == 1)
			{
				SoundManager.newHighScore.Play();
			}
		}
	}
}
