/*
 * Scrolls a material's texture by adding speed to its horizontal offset each frame, while the
 * player named Kitty is alive and a game has started, or whenever scene index 1 is loaded.
 */
using UnityEngine;

public class CloudsPlaneOffset : MonoBehaviour 
{
	
	private GameObject player;
	public float speed;

	void Awake()
	{
		player = GameObject.Find("Kitty");
	}
	
	void Update () 
	{
		if(player != null && !player.GetComponent<PlayerMovement>().dead && GlobalVariables.gameStarted)
		{

			renderer.material.mainTextureOffset = new Vector2(renderer.material.mainTextureOffset.x + speed, 0);
		
			// The offset is reset to 0 once it reaches plus or minus 1, a full texture width,
			// which keeps the value small.
			if(renderer.material.mainTextureOffset.x >= 1 || renderer.material.mainTextureOffset.x <= -1)
				renderer.material.mainTextureOffset = new Vector2(0, 0);
		}

		if (Application.loadedLevel == 1)
		{
			renderer.material.mainTextureOffset = new Vector2(renderer.material.mainTextureOffset.x + speed, 0);
			
			if(renderer.material.mainTextureOffset.x >= 1 || renderer.material.mainTextureOffset.x <= -1)
				renderer.material.mainTextureOffset = new Vector2(0, 0);
		}
		
	}
}
