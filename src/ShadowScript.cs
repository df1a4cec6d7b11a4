/*
 * Keeps a shadow sprite on the ground under its parent: each frame a line cast straight down finds
 * the Ground layer and moves the shadow there.
 */
using UnityEngine;

public class ShadowScript : MonoBehaviour {

	private SpriteRenderer sr;
	private RaycastHit2D hit;

	// Use this for initialization
	void Awake () {
		sr = GetComponent<SpriteRenderer>();
		sr.enabled = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		hit = Physics2D.Linecast(transform.parent.position, transform.parent.position + new Vector3(0, -30, 0), 1 << LayerMask.NameToLayer("Ground"));
		if(hit)
		{
			transform.position = new Vector3(transform.position.x, hit.point.y, transform.position.z);
			sr.enabled = true;
		}
		else
		{
			sr.enabled = false;
		}
	}
}
