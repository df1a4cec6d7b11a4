/*
 * Holds game-wide static state and keeps one instance alive across scene loads, destroying any
 * later duplicate. Every Awake, a duplicate's included, resets gameStarted and score and creates
 * each missing statistics key in PlayerPrefs with value 0.
 */
using UnityEngine;

public class GlobalVariables : MonoBehaviour 
{
	public static bool gamePaused;
	public static bool gameStarted = false;
	public static int score;

	public static bool startInterstitialShow;

	public static GlobalVariables globalVariables;

	void Awake () 
	{
		if (globalVariables == null) 
		{
			DontDestroyOnLoad(gameObject);
			globalVariables = this;
		}

		else if (globalVariables != this) 
		{
			Destroy(gameObject);
		}

		gameStarted = false;

		score = 0;
		
		// Existing values are never overwritten, so saved statistics survive restarts.
		if (!PlayerPrefs.HasKey ("HighScore")) 
		{
			PlayerPrefs.SetInt("HighScore", 0);		
		}
		
		if (!PlayerPrefs.HasKey ("TotalJumps")) 
		{
			PlayerPrefs.SetInt("TotalJumps", 0);		
		}
		
		if (!PlayerPrefs.HasKey ("TotalTimePlayed")) 
		{
			PlayerPrefs.SetInt("TotalTimePlayed", 0);		
		}
		
		if (!PlayerPrefs.HasKey ("LongestRunTime")) 
		{
			PlayerPrefs.SetInt("LongestRunTime", 0);		
		}
		
		if (!PlayerPrefs.HasKey ("TotalGamesPlayed")) 
		{
			PlayerPrefs.SetInt("TotalGamesPlayed", 0);		
		}

		if (!PlayerPrefs.HasKey ("LongestRunJumps")) 
		{
			PlayerPrefs.SetInt("LongestRunJumps", 0);		
		}

	}
}
