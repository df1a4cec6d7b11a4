using UnityEngine;

public class LegSound : MonoBehaviour 
{
	void OnTriggerEnter2D(Collider2D coll)
	{
		// Plays only for Ground-layer colliders that are not legs, after the game has started, with
		// sound on.
		if (coll.tag != "Leg" && coll.gameObject.layer == LayerMask.NameToLayer("Ground") && GlobalVariables.gameStarted == true) 
		{
			if(PlayerPrefs.GetInt("Sound") == 1)
			{
				audio.Play();
			}
		}
	}
}
