/*
 * Drifts a cloud left each frame; once past local x -35 it returns to x 25 at a new random height
 * between -2.1 and 1.5.
 */
using UnityEngine;

public class CloudsMover : MonoBehaviour 
{
	public float speed;
	
	void Awake()
	{
		transform.localPosition = new Vector3(transform.localPosition.x, Random.Range(-2.1f, 1.5f), transform.localPosition.z);
	}
	void Update () 
	{
		transform.Translate(-Vector2.right*speed);
		
		if(transform.localPosition.x < -35f)
		{
			transform.localPosition = new Vector3(25f, Random.Range(-2.1f, 1.5f), transform.localPosition.z);
		}
	}
}
