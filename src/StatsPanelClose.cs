/*
 * Fills the stats panel's text meshes from PlayerPrefs once, in Awake, so later changes show only
 * after a reload. While popupActive is set, any left mouse press closes the popup. It plays
 * StatsPopup backward, plays the popup sound when sound is on, clears the flag and re-enables the
 * CircleCollider2D on every Button-tagged object.
 */
using UnityEngine;

public class StatsPanelClose : MonoBehaviour 
{
	public bool popupActive;
	public GameObject highScore;
	public GameObject totalGamesPlayed;
	public GameObject totalTimePlayed;
	public GameObject totalJumps;
	public GameObject longestRunTime;
	public GameObject longestRunJumps;

	void Awake () 
	{
		popupActive = false;

		highScore.GetComponent<TextMesh>().text = PlayerPrefs.GetInt ("HighScore").ToString ();
		totalGamesPlayed.GetComponent<TextMesh>().text = PlayerPrefs.GetInt ("TotalGamesPlayed").ToString ();

		System.TimeSpan t = System.TimeSpan.FromSeconds (PlayerPrefs.GetInt ("TotalTimePlayed"));
		// All the hours are shown: 90000 seconds (1 day 1 hour) shows as 25:00:00.
		string totalTimePlayedTime = string.Format("{0:D2}:{1:D2}:{2:D2}", (int)t.TotalHours, t.Minutes, t.Seconds);
		totalTimePlayed.GetComponent<TextMesh>().text = totalTimePlayedTime;


		System.TimeSpan t2 = System.TimeSpan.FromSeconds (PlayerPrefs.GetInt ("LongestRunTime"));
		// Same format as the total time, so 3725 seconds shows as 01:02:05.
		string longestRunTimeTime = string.Format("{0:D2}:{1:D2}:{2:D2}", (int)t2.TotalHours, t2.Minutes, t2.Seconds);
		longestRunTime.GetComponent<TextMesh>().text = longestRunTimeTime;

		totalJumps.GetComponent<TextMesh>().text = PlayerPrefs.GetInt ("TotalJumps").ToString ();
		longestRunJumps.GetComponent<TextMesh>().text = PlayerPrefs.GetInt ("LongestRunJumps").ToString ();
	}

	void Update () 
	{
		if (popupActive == true) 
		{
			if (Input.GetMouseButtonDown(0)) 
			{
				popupActive = false;
				// Speed -1 with normalizedTime 1 runs the opening clip in reverse from its last
				// frame, the mirror of how StatisticsButton plays it forward from 0.
				GetComponent<Animation>() ["StatsPopup"].speed = -1;
				GetComponent<Animation>()["StatsPopup"].normalizedTime = 1;
				GetComponent<Animation>().Play();

				if (PlayerPrefs.GetInt ("Sound") == 1) 
				{
					SoundManager.popupSound.Play();		
				}
				GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");
				popupActive = false;
			
				foreach (GameObject button in buttons)
				{
					button.GetComponent<CircleCollider2D>().enabled  = true;
				}
			}
		}
	}
}
