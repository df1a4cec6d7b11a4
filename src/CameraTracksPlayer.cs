/*
 * Each LateUpdate sets the camera's x to the player's x plus the camera's own starting x; its y
 * and z never change.
 */
using UnityEngine;

public class CameraTracksPlayer : MonoBehaviour 
{
	public GameObject player;
	private Vector3 offset;

	void Awake () 
	{
		player = GameObject.FindGameObjectWithTag ("Player");
	}
	
	void Start () 
	{
		offset = transform.position;
	}
	
	void LateUpdate () 
	{
		Vector3 newPosition = transform.position;
		if (player != null) 
		{
			newPosition.x = player.transform.position.x + offset.x;
		}
		transform.position = newPosition;	
	}
}
