using UnityEngine;

public class SceneFadeInOut : MonoBehaviour 
{
	public float fadeInSpeed = 1.5f;
	public float fadeOutSpeed = 1.5f;
	public bool sceneStarting = true;

	void Awake()
	{
		// Stretches the overlay to cover the whole screen at load.
		guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
	}

	void Update()
	{
		// If the scene is starting...
		if(sceneStarting)
		{		
			// ... call the StartScene function.
			StartScene();
		}
	}

	/// <summary>
	/// Lerping by speed*deltaTime moves only a fraction of the way each frame, so alpha approaches
	/// 0 without reaching it. That is why StartScene cuts off at 0.03.
	/// </summary>
	void FadeToClear()
	{
		// Lerp the colour of the texture between itself and transparent.
		guiTexture.color = Color.Lerp(guiTexture.color, Color.clear, fadeInSpeed * Time.deltaTime);
	}

	void FadeToBlack()
	{
		// Lerp the colour of the texture between itself and black.
		guiTexture.color = Color.Lerp(guiTexture.color, Color.black, fadeOutSpeed * Time.deltaTime);
	}

	void StartScene()
	{
		// Fade the texture to clear.
		FadeToClear();
		
		// If the texture is almost clear...
		if(guiTexture.color.a <= 0.03f)
		{
			// ... set the colour to clear and disable the GUITexture.
			guiTexture.color = Color.clear;
			guiTexture.enabled = false;
			
			sceneStarting = false;
		}
	}
	
	/// <summary>
	/// Must be called every frame until alpha reaches 0.95, because a single call only darkens the
	/// screen slightly.
	/// </summary>
	public void EndScene()
	{
		guiTexture.enabled = true;
		
		// Stops the fade-in so Update does not pull the alpha back down.
		sceneStarting = false;

		FadeToBlack();

		// If the screen is almost black...
		if(guiTexture.color.a >= 0.95f)
		{
			// ... reload the level
			Application.LoadLevel ("Level");
		}
	}
	
	/// <summary>
	/// Same rules as EndScene, but loads MainMenu.
	/// </summary>
	public void EndToMainMenu()
	{
		guiTexture.enabled = true;
		
		sceneStarting = false;

		FadeToBlack();

		// If the screen is almost black...
		if(guiTexture.color.a >= 0.95f)
		{
			// ... load the main menu
			Application.LoadLevel ("MainMenu");
		}
	}
}
