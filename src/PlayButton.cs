using UnityEngine;

public class PlayButton : MonoBehaviour 
{
	
	public Sprite pressed;
	public Sprite idle;
	
	private bool pressedButton;//da li je prethodno pritisnuto play (NE KORISTIS JER STISNE MISH)
	
	void Awake()
	{
		// This static flag shows the start interstitial only on the first main-menu load of the
		// session.
		if(!GlobalVariables.startInterstitialShow)
		{
			ZenvirixCMS.Instance.StartCMSAction("startInterstitial");
			GlobalVariables.startInterstitialShow = true;
		}
					
		// The banner is requested on every main-menu load.
		ZenvirixCMS.Instance.ShowBanner("banner");

	}
	
	
	void OnMouseDown () 
	{
		pressedButton = true;//da li je prethodno pritisnuto play (NE KORISTIS JER STISNE MISH)
		GetComponent<SpriteRenderer>().sprite = pressed;//setuje se da je pritisnuto prom. Sprite
		transform.localScale = new Vector3(1.4f ,1.4f ,1f);

		if (PlayerPrefs.GetInt("Sound") == 1)
		{
			SoundManager.buttonSound.Play();
		}
	}
	
	void OnMouseExit () 
	{
		pressedButton = false;//da li je prethodno pritisnuto play (NE KORISTIS JER STISNE MISH)
		GetComponent<SpriteRenderer>().sprite = idle;//setuje se da je pritisnuto prom. Sprite
		transform.localScale = new Vector3(1.5f,1.5f,1f);
	}
	
	void OnMouseUp () 
	{
		GetComponent<SpriteRenderer>().sprite = idle;
		transform.localScale = new Vector3(1.5f ,1.5f ,1f);
		
		if(pressedButton)
		{
			//novo --- Updating time played
			PlayerPrefs.SetInt("TotalTimePlayed", PlayerPrefs.GetInt("TotalTimePlayed") + Mathf.RoundToInt(Time.timeSinceLevelLoad));

			Application.LoadLevel("Level");
			
		}
	}

	void Update () 
	{
		// Escape on the main menu closes the application.
		if(Input.GetKeyDown (KeyCode.Escape)){
			Application.Quit();
		}

	}
}
