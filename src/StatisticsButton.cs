/*
 * Opens the stats popup. A press shows the pressed sprite and plays a click, and leaving the
 * collider cancels the press. A release while still pressed plays StatsPopup forward from its
 * start, sets the panel's popupActive, and disables the CircleCollider2D on every Button-tagged
 * object; StatsPanelClose turns them back on.
 */
using UnityEngine;

public class StatisticsButton : MonoBehaviour 
{
	GameObject statsPanel;
	bool pressed;

	public Sprite buttonIdle;
	public Sprite buttonPressed;


	void Awake () 
	{
		statsPanel = GameObject.Find ("StatsPanel");

		pressed = false;

		// Placed at 10% of viewport width and 76% of viewport height, keeping its own z.
		transform.position = new Vector3 (Camera.main.ViewportToWorldPoint (new Vector2 (0.1f, 0)).x,
		                                  Camera.main.ViewportToWorldPoint (new Vector2 (0f, 0.86f - 0.1f)).y,
		                                  transform.position.z
		                                  );
	}
	
	void OnMouseDown () 
	{
		pressed = true;
		GetComponent<SpriteRenderer> ().sprite = buttonPressed;

		if (PlayerPrefs.GetInt ("Sound") == 1) 
		{
			SoundManager.buttonSound.Play();		
		}
	}
	
	void OnMouseExit () 
	{
		pressed = false;
		GetComponent<SpriteRenderer> ().sprite = buttonIdle;
	}
	
	void OnMouseUp () 
	{
		if (pressed == true) 
		{
			statsPanel.animation ["StatsPopup"].speed = 1;
			statsPanel.animation ["StatsPopup"].normalizedTime = 0;

			statsPanel.animation.Play ();
			GetComponent<SpriteRenderer> ().sprite = buttonIdle;

			GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");
			statsPanel.GetComponent<StatsPanelClose>().popupActive = true;

			if (PlayerPrefs.GetInt ("Sound") == 1) 
			{
				SoundManager.popupSound.Play();		
			}

			foreach (GameObject button in buttons)
			{
				button.GetComponent<CircleCollider2D>().enabled  = false;
			}
		}
		pressed = false;
	}
}
