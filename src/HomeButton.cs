using UnityEngine;

public class HomeButton : MonoBehaviour 
{
	
	private bool pressedButton;//da li su prethodno pritisnuli dugme iz pauze (NE KORISTIS JER STISNE MISH)
	
	
	
	void OnMouseDown () 
	{
		pressedButton = true;
		transform.localScale = new Vector3(0.4f ,0.4f ,1f);

		if (PlayerPrefs.GetInt("Sound") == 1)
		{
			SoundManager.buttonSound.Play();
		}
	}
	
	void OnMouseExit () 
	{
		pressedButton = false;
		transform.localScale = new Vector3(0.5f ,0.5f ,1f);
	}
	void OnMouseUp () 
	{
		transform.localScale = new Vector3(0.5f ,0.5f ,1f);
		
		if(pressedButton)
		{
			// Time.timeScale must return to 1 before leaving, otherwise the main menu would load
			// frozen.
			if(GlobalVariables.gamePaused)
			{
				GlobalVariables.gamePaused = false;
				Time.timeScale = 1f;
			}
			
			//novo --- Updating time played
			PlayerPrefs.SetInt("TotalTimePlayed", PlayerPrefs.GetInt("TotalTimePlayed") + Mathf.RoundToInt(Time.timeSinceLevelLoad));

			Application.LoadLevel("MainMenu");
			
		}
	}
}
