/*
 * Hides the loading bar and panel, shows them after delay seconds, then loads MainMenu after a
 * second delay (6 seconds in all by default).
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DontDestroyOnLoad : MonoBehaviour 
{
	public GameObject loadingBar;
	private float fillAmount;
	public GameObject loadingPanel;
	
	public float delay = 3.0f;
	
	void Awake(){
		loadingBar.SetActive (false);
		loadingPanel.SetActive (false);
	}
	
	IEnumerator Start(){
		yield return new WaitForSeconds(delay);
		loadingBar.SetActive (true);
		loadingPanel.SetActive (true);
		fillAmount = 1.0f;
		StartCoroutine (LoadingFilling ());
	}
	
	IEnumerator LoadingFilling()
	{
		yield return new WaitForSeconds(delay);
		Application.LoadLevel ("MainMenu");
	}
	
	void Update ()
	{
		// Each frame closes 3% of the remaining gap, so from 0 the fill goes 0.03, then 0.0591,
		// nearing 1 without reaching it.
		loadingBar.GetComponent<Image>().fillAmount = Mathf.Lerp (loadingBar.GetComponent<Image>().fillAmount, fillAmount, 0.03f);
	}
}
