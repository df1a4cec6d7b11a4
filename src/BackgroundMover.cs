/*
 * Scrolls a background piece left by speed each frame while a game is started and not paused, and
 * wraps it: once x drops below -22.06, each of the six named cloud and bunny objects jumps back to
 * x 22.07 or 22.05 at y 53.5, with its own z.
 */
using UnityEngine;

public class BackgroundMover : MonoBehaviour 
{
	public float speed;
	
	void Update () 
	{
		//pomera pozadinu nalevo
		if (GlobalVariables.gameStarted)
		{
			if (!GlobalVariables.gamePaused)
			{
				// The step is applied per frame and not scaled by Time.deltaTime, so the scroll
				// rate follows the frame rate.
				transform.Translate(-Vector2.right*speed);
			}
		}
		
		//ako se desni krajevi kamere i levi krajevi pozadine poklope pozadina se postavi na prvobitnu poziciju
		
		if (transform.position.x < -22.06f && name == "BackgroundCloudsPlan2_1") 
		{
			transform.position = new Vector3(22.07f, 53.5f, 10.2f);
		}
		else if (transform.position.x < -22.06f && name == "BackgroundCloudsPlan2_2") 
		{
			transform.position = new Vector3(22.07f, 53.5f, 10.2f);
		}
		else if (transform.position.x < -22.06f && name == "BackgroundCloudsPlan1_1") 
		{
			transform.position = new Vector3(22.07f, 53.5f, 10.1f);
		}
		else if (transform.position.x < -22.06f && name == "BackgroundCloudsPlan1_2") 
		{
			transform.position = new Vector3(22.07f, 53.5f, 10.1f);
		}
		else if (transform.position.x < -22.06f && name == "BackgroundBunnyFly1") 
		{
			transform.position = new Vector3(22.05f, 53.5f, 10.2f);
		}
		else if (transform.position.x < -22.06f && name == "BackgroundBunnyFly2") 
		{
			transform.position = new Vector3(22.05f, 53.5f, 10.2f);
		}
	}
}
