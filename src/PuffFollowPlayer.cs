/*
 * Each frame moves this object one unit above the Player-tagged object found in Awake and one unit
 * lower in z.
 */
using UnityEngine;

public class PuffFollowPlayer : MonoBehaviour 
{
	private GameObject player;

	void Awake () 
	{
		player = GameObject.FindGameObjectWithTag ("Player");
	}

	void Update () 
	{
		if (player != null) 
		{
			transform.position = new Vector3 (player.transform.position.x, player.transform.position.y + 1, player.transform.position.z - 1);
		}
	}
}
