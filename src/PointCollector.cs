using UnityEngine;

public class PointCollector : MonoBehaviour 
{
	//defines the 3D text for the score
	private TextMesh score;

	// Use this for initialization
	void Start () 
	{
		//finds the gameobject and the text component to set the score to
		score = GameObject.Find("Score").GetComponent<TextMesh>();
		
		//keeps track of the score at all times
		score.text = GlobalVariables.score.ToString();
	}
	
	/// <summary>
	/// Each trigger tagged Point adds one to the shared score and refreshes the text, e.g. 4
	/// becomes 5.
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll)
	{
		//point object is the collider object
		if(coll.tag == "Point")
		{
			//increases score by 1 each time collected
			GlobalVariables.score ++;
			
			//sets the score to the text mesh
			score.text = GlobalVariables.score.ToString();
		}
	}
}
