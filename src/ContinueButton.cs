/*
 * A pause-menu button that shrinks while pressed, plays the click sound when Sound is on, and on
 * release resumes play through the PauseButton object and runs the shade's leave animation.
 */
using UnityEngine;

public class ContinueButton : MonoBehaviour 
{
	
	private Animator shadeAnimator;
	
	private bool pressedButton;//da li su prethodno pritisnuli dugme iz pauze (NE KORISTIS JER STISNE MISH)
	
	
	void Awake () 
	{
		shadeAnimator = GameObject.Find("Shade").GetComponent<Animator>();
	}
	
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
		
		// A release counts only if the press began here and the pointer stayed on the button,
		// since OnMouseExit clears the flag.
		if(pressedButton)
		{
			GameObject.Find("PauseButton").GetComponent<PauseButton>().UnpauseGame();
			shadeAnimator.Play("ShadePopupLeave");
			
		}
	}
}
