using UnityEngine;

public class LegSound : MonoBehaviour 
{
	void OnTriggerEnter2D(Collider2D coll)
	{
		// Plays only for layer 8 colliders that are not legs, after the game has started, with
		// sound on.
		if (coll.tag != "Leg" && coll.gameObject.layer == 8 && GlobalVariables.gameStarted == true) 
		{
			if(PlayerPrefs.GetInt("Sound") == 1)
			{
				audio.Play();
			}
		}
	}
}
