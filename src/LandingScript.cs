/*
 * Plays the landing sound when touching Ground-tagged colliders.
 */
using UnityEngine;

public class LandingScript : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D col)
	{
		
		
		if(col.tag == "Ground")
		{
			// An unset Sound preference reads 0, so stays silent.
			if (PlayerPrefs.GetInt ("Sound") == 1) {
				SoundManager.land.Play ();	
			}
			
		}
		
	}
}
