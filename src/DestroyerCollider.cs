/*
 * Builds the course ahead of the player and clears what it passes. Start lays three grass tiles
 * under Background and six random obstacles under Platforms, each at a running x that then grows
 * by a random 11 to 15 units. A Ground-tagged collider entering this trigger adds one obstacle at
 * that x and destroys an object above it, and a Grass-tagged collider leaving it is moved to the
 * next grass slot. The two running x fields carry state from Start into both trigger handlers.
 */
using UnityEngine;

public class DestroyerCollider : MonoBehaviour 
{
	/// <summary>
	/// Obstacle prefabs; the random index picks both the prefab and, in CreateObstacle, the range
	/// of heights it may spawn at.
	/// </summary>
	public GameObject[] obstacles;
	/// <summary>
	/// Grass tile prefab, copied three times in Start and afterwards only repositioned.
	/// </summary>
	public GameObject grass;

	/// <summary>
	/// Gap most recently drawn between obstacles; used only to advance platformsStartPositionX.
	/// </summary>
	float platformDistance;
	/// <summary>
	/// x where the next obstacle goes; it starts at 20 and only grows.
	/// </summary>
	float platformsStartPositionX;
	/// <summary>
	/// x where the next grass tile goes; it starts at 40.28 and grows by 20.14 for each tile placed
	/// or recycled.
	/// </summary>
	float grassStartPositionX;

	/// <summary>
	/// Parent for spawned obstacles; any inspector value is replaced in Start by the object named
	/// Platforms, and OnTriggerEnter2D also checks for that name.
	/// </summary>
	public GameObject platforms;
	public GameObject background;

	void Awake ()
	{
		// Resets the shared score each time this object loads, ahead of any Start in the same
		// scene.
		GlobalVariables.score = 0;
	}

	void Start () 
	{
		platforms = GameObject.Find ("Platforms");
		background = GameObject.Find("Background");
		platformsStartPositionX = 20;
		grassStartPositionX = 40.28f;

		// Tiles land at 40.28, 60.42 and 80.56, which leaves grassStartPositionX at 100.70 for the
		// first recycled tile.
		for (int i = 0; i < 3; i++) 
		{
			GameObject grassTile = Instantiate (grass, new Vector2 (grassStartPositionX, -4.64f), grass.transform.rotation) as GameObject;
			grassTile.transform.parent = background.transform;
			grassStartPositionX += 20.14f;
		}

		// Six identical blocks seed the course: place at the current x, then draw a gap. With gaps
		// of 12, 14, 11, 13, 15 and 12, obstacles sit at 20, 32, 46, 57, 70 and 85, and the next
		// goes at 97.
		int randomObstacle;
		// Integer Random.Range excludes its upper bound, so the index runs from 0 to
		// obstacles.Length - 1.
		randomObstacle = Random.Range(0, obstacles.Length);
		CreateObstacle (randomObstacle);
		// The gap is drawn after placing, so it sets the spacing to the next obstacle; the float
		// overload can return 11 or 15 themselves.
		platformDistance = Random.Range (11f, 15f);
		platformsStartPositionX += platformDistance;

		randomObstacle = Random.Range(0, obstacles.Length);
		CreateObstacle (randomObstacle);
		platformDistance = Random.Range (11f, 15f);
		platformsStartPositionX += platformDistance;

		randomObstacle = Random.Range(0, obstacles.Length);
		CreateObstacle (randomObstacle);
		platformDistance = Random.Range (11f, 15f);
		platformsStartPositionX += platformDistance;

		randomObstacle = Random.Range(0, obstacles.Length);
		CreateObstacle (randomObstacle);
		platformDistance = Random.Range (11f, 15f);
		platformsStartPositionX += platformDistance;

		randomObstacle = Random.Range(0, obstacles.Length);
		CreateObstacle (randomObstacle);
		platformDistance = Random.Range (11f, 15f);
		platformsStartPositionX += platformDistance;

		randomObstacle = Random.Range(0, obstacles.Length);
		CreateObstacle (randomObstacle);
		platformDistance = Random.Range (11f, 15f);
		platformsStartPositionX += platformDistance;
	}

	/// <summary>
	/// Places obstacles[obstacleNumber] at the running x and a random y, with the prefab's
	/// rotation, under Platforms. Each index from 0 to 29 has its own y bounds. It reads
	/// platformsStartPositionX but never changes it, so callers must advance it afterwards.
	/// </summary>
	private void CreateObstacle (int obstacleNumber)
	{
		if (obstacleNumber == 0) 
		{
			// Index 0 gets a y between 2.3 and 4.0; every other branch follows the same pattern
			// with its own bounds.
			GameObject obstacle = Instantiate (obstacles [obstacleNumber], new Vector2 (platformsStartPositionX, Random.Range(2.3f, 4.0f)), obstacles [obstacleNumber].transform.rotation) as GameObject;
			obstacle.transform.parent = platforms.transform;
		} 

		if (obstacleNumber == 1) 
		{
			GameObject obstacle = Instantiate (obstacles [obstacleNumber], new Vector2 (platformsStartPositionX, Random.Range(1.64f, 4.65f)), obstacles [obstacleNumber].transform.rotation) as GameObject;
			obstacle.transform.parent = platforms.transform;
		} 

		if (obstacleNumber == 2) 
		{
			GameObject obstacle = Instantiate (obstacles [obstacleNumber], new Vector2 (platformsStartPositionX, Random.Range(1.64f, 6.5f)), obstacles [obstacleNumber].transform.rotation) as GameObject;
			obstacle.transform.parent = platforms.transform;
		} 

		if (obstacleNumber == 3) 
		{
			// Index 3 is one of three ranges that reach below zero, along with indexes 5 and 27.
			GameObject obstacle = Instantiate (obstacles [obstacleNumber], new Vector2 (platformsStartPositionX, Random.Range(-0.26f, 2.67f)), obstacles [obstacleNumber].transform.rotation) as GameObject;
			obstacle.transform.parent = platforms.transform;
		} 

		if (obstacleNumber == 4) 
		{
			GameObject obstacle = Instantiate (obstacles [obstacleNumber], new Vector2 (platformsStartPositionX, Random.Range(1.29f, 6.67f)), obstacles [obstacleNumber].transform.rotation) as GameObject;
			obstacle.transform.parent = platforms.transform;
		} 

		if (obstacleNumber == 5) 
		{
			// Widest range of any index: 10.25 units, from -2.25 to 8.0.
			GameObject obstacle = Instantiate (obstacles [obstacleNumber], new Vector2 (platformsStartPositionX, Random.Range(-2.25f, 8.0f)), obstacles [obstacleNumber].transform.rotation) as GameObject;
			obstacle.transform.parent = platforms.transform;
		} 

		if (obstacleNumber == 6) 
		{
			GameObject obstacle = Instantiate (obstacles [obstacleNumber], new Vector2 (platformsStartPositionX, Random.Range(2.92f, 6.5f)), obstacles [obstacleNumber].transform.rotation) as GameObject;
			obstacle.transform.parent = platforms.transform;
		} 

		if (obstacleNumber == 7) 
		{
			GameObject obstacle = Instantiate (obstacles [obstacleNumber], new Vector2 (platformsStartPositionX, Random.Range(2.87f, 6.77f)), obstacles [obstacleNumber].transform.rotation) as GameObject;
			obstacle.transform.parent = platforms.transform;
		} 

		if (obstacleNumber == 8) 
		{
			GameObject obstacle = Instantiate (obstacles [obstacleNumber], new Vector2 (platformsStartPositionX, Random.Range(2.16f, 7.19f)), obstacles [obstacleNumber].transform.rotation) as GameObject;
			obstacle.transform.parent = platforms.transform;
		} 

		if (obstacleNumber == 9) 
		{
			GameObject obstacle = Instantiate (obstacles [obstacleNumber], new Vector2 (platformsStartPositionX, Random.Range(2.92f, 7.46f)), obstacles [obstacleNumber].transform.rotation) as GameObject;
			obstacle.transform.parent = platforms.transform;
		} 

		if (obstacleNumber == 10) 
		{
			GameObject obstacle = Instantiate (obstacles [obstacleNumber], new Vector2 (platformsStartPositionX, Random.Range(3.18f, 8.31f)), obstacles [obstacleNumber].transform.rotation) as GameObject;
			obstacle.transform.parent = platforms.transform;
		} 

		if (obstacleNumber == 11) 
		{
			GameObject obstacle = Instantiate (obstacles [obstacleNumber], new Vector2 (platformsStartPositionX, Random.Range(2.2f, 7.6f)), obstacles [obstacleNumber].transform.rotation) as GameObject;
			obstacle.transform.parent = platforms.transform;
		} 

		if (obstacleNumber == 12) 
		{
			GameObject obstacle = Instantiate (obstacles [obstacleNumber], new Vector2 (platformsStartPositionX, Random.Range(2.83f, 6.4f)), obstacles [obstacleNumber].transform.rotation) as GameObject;
			obstacle.transform.parent = platforms.transform;
		} 

		if (obstacleNumber == 13) 
		{
			GameObject obstacle = Instantiate (obstacles [obstacleNumber], new Vector2 (platformsStartPositionX, Random.Range(2.72f, 7.0f)), obstacles [obstacleNumber].transform.rotation) as GameObject;
			obstacle.transform.parent = platforms.transform;
		} 

		if (obstacleNumber == 14) 
		{
			GameObject obstacle = Instantiate (obstacles [obstacleNumber], new Vector2 (platformsStartPositionX, Random.Range(2.6f, 6.86f)), obstacles [obstacleNumber].transform.rotation) as GameObject;
			obstacle.transform.parent = platforms.transform;
		} 

		if (obstacleNumber == 15) 
		{
			GameObject obstacle = Instantiate (obstacles [obstacleNumber], new Vector2 (platformsStartPositionX, Random.Range(2.95f, 7.9f)), obstacles [obstacleNumber].transform.rotation) as GameObject;
			obstacle.transform.parent = platforms.transform;
		} 

		if (obstacleNumber == 16) 
		{
			GameObject obstacle = Instantiate (obstacles [obstacleNumber], new Vector2 (platformsStartPositionX, Random.Range(2.8f, 7.2f)), obstacles [obstacleNumber].transform.rotation) as GameObject;
			obstacle.transform.parent = platforms.transform;
		} 

		if (obstacleNumber == 17) 
		{
			GameObject obstacle = Instantiate (obstacles [obstacleNumber], new Vector2 (platformsStartPositionX, Random.Range(3.16f, 9.6f)), obstacles [obstacleNumber].transform.rotation) as GameObject;
			obstacle.transform.parent = platforms.transform;
		} 

		if (obstacleNumber == 18) 
		{
			GameObject obstacle = Instantiate (obstacles [obstacleNumber], new Vector2 (platformsStartPositionX, Random.Range(3.46f, 9.7f)), obstacles [obstacleNumber].transform.rotation) as GameObject;
			obstacle.transform.parent = platforms.transform;
		} 

		if (obstacleNumber == 19) 
		{
			GameObject obstacle = Instantiate (obstacles [obstacleNumber], new Vector2 (platformsStartPositionX, Random.Range(3.0f, 8.6f)), obstacles [obstacleNumber].transform.rotation) as GameObject;
			obstacle.transform.parent = platforms.transform;
		} 

		if (obstacleNumber == 20) 
		{
			GameObject obstacle = Instantiate (obstacles [obstacleNumber], new Vector2 (platformsStartPositionX, Random.Range(0.7f, 3.96f)), obstacles [obstacleNumber].transform.rotation) as GameObject;
			obstacle.transform.parent = platforms.transform;
		} 

		if (obstacleNumber == 21) 
		{
			GameObject obstacle = Instantiate (obstacles [obstacleNumber], new Vector2 (platformsStartPositionX, Random.Range(0.22f, 5.1f)), obstacles [obstacleNumber].transform.rotation) as GameObject;
			obstacle.transform.parent = platforms.transform;
		} 

		if (obstacleNumber == 22) 
		{
			GameObject obstacle = Instantiate (obstacles [obstacleNumber], new Vector2 (platformsStartPositionX, Random.Range(2.2f, 5.77f)), obstacles [obstacleNumber].transform.rotation) as GameObject;
			obstacle.transform.parent = platforms.transform;
		} 

		if (obstacleNumber == 23) 
		{
			GameObject obstacle = Instantiate (obstacles [obstacleNumber], new Vector2 (platformsStartPositionX, Random.Range(2.2f, 6.52f)), obstacles [obstacleNumber].transform.rotation) as GameObject;
			obstacle.transform.parent = platforms.transform;
		} 

		if (obstacleNumber == 24) 
		{
			GameObject obstacle = Instantiate (obstacles [obstacleNumber], new Vector2 (platformsStartPositionX, Random.Range(0.2f, 6.0f)), obstacles [obstacleNumber].transform.rotation) as GameObject;
			obstacle.transform.parent = platforms.transform;
		} 

		if (obstacleNumber == 25) 
		{
			GameObject obstacle = Instantiate (obstacles [obstacleNumber], new Vector2 (platformsStartPositionX, Random.Range(0.0f, 4.4f)), obstacles [obstacleNumber].transform.rotation) as GameObject;
			obstacle.transform.parent = platforms.transform;
		} 

		if (obstacleNumber == 26) 
		{
			GameObject obstacle = Instantiate (obstacles [obstacleNumber], new Vector2 (platformsStartPositionX, Random.Range(3.2f, 8.52f)), obstacles [obstacleNumber].transform.rotation) as GameObject;
			obstacle.transform.parent = platforms.transform;
		} 

		if (obstacleNumber == 27) 
		{
			// Lowest range of any index, from -4.54 to 1.84.
			GameObject obstacle = Instantiate (obstacles [obstacleNumber], new Vector2 (platformsStartPositionX, Random.Range(-4.54f, 1.84f)), obstacles [obstacleNumber].transform.rotation) as GameObject;
			obstacle.transform.parent = platforms.transform;
		} 

		if (obstacleNumber == 28) 
		{
			GameObject obstacle = Instantiate (obstacles [obstacleNumber], new Vector2 (platformsStartPositionX, Random.Range(3.4f, 8.2f)), obstacles [obstacleNumber].transform.rotation) as GameObject;
			obstacle.transform.parent = platforms.transform;
		} 

		if (obstacleNumber == 29) 
		{
			// Last handled index; with an obstacles array longer than 30, indexes from 30 on place
			// nothing.
			GameObject obstacle = Instantiate (obstacles [obstacleNumber], new Vector2 (platformsStartPositionX, Random.Range(2.85f, 7.27f)), obstacles [obstacleNumber].transform.rotation) as GameObject;
			obstacle.transform.parent = platforms.transform;
		} 
	}

	/// <summary>
	/// Each Ground-tagged collider that enters adds one obstacle at the running x and destroys that
	/// collider's parent or grandparent.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col) 
	{
		if(col.tag == "Ground")
		{
			int randomObstacle;
			// Same spawn-then-advance step as in Start, continuing from where the last gap left
			// the running x.
			randomObstacle = Random.Range(0, obstacles.Length);
			CreateObstacle (randomObstacle);
			platformDistance = Random.Range (11f, 15f);
			platformsStartPositionX += platformDistance;
	
			// When the collider's grandparent is anything other than the object named Platforms,
			// that grandparent and everything under it are destroyed.
			if (col.gameObject.transform.parent.gameObject.transform.parent.gameObject != null && col.gameObject.transform.parent.gameObject.transform.parent.gameObject.name != "Platforms") 
			{
				Destroy (col.gameObject.transform.parent.gameObject.transform.parent.gameObject);
			}
			else
			{
				// Here the grandparent is Platforms itself, so only the collider's parent goes,
				// and Platforms keeps its other obstacles.
				Destroy (col.gameObject.transform.parent.gameObject);
			}
		}
	}

	/// <summary>
	/// A grass tile leaving the trigger is moved forward to the next slot instead of being
	/// destroyed and spawned again.
	/// </summary>
	void OnTriggerExit2D(Collider2D col)
	{
		if (col.tag == "Grass") 
		{
			// Only x changes and y stays as it is; the first tile to leave moves to 100.70 and the
			// next to 120.84.
			col.gameObject.transform.position = new Vector2 (grassStartPositionX, col.gameObject.transform.position.y);
			// Same 20.14 step as in Start, so recycled tiles keep the original spacing.
			grassStartPositionX += 20.14f;
		}
	}

}
