/*
 * Resumes play by restoring normal time scale and clearing the shared pause flag.
 */
using UnityEngine;

public class AnimationScript : MonoBehaviour 
{
	void SetTimeScaleToOne()
	{
		Time.timeScale = 1;
		GlobalVariables.gamePaused = false;
	}
}
