/*
 * Runs the player: after the first click starts the game, FixedUpdate pushes the body forward at
 * maxSpeed and polls ground contact, while Update turns later clicks into jumps capped by
 * jumpCount. The collision handler resets the jump count on Ground. Hitting an Obstacle or Grass
 * stops the run, updates the high score text and run statistics in PlayerPrefs, stops music and
 * destroys the player.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour 
{
	public float maxSpeed;	
	private GameObject destroyerCollider;
	
	public Transform groundCheck;	
	public LayerMask whatIsGround;

	public float jumpForce;	

	private float move;	

	private bool facingRight = true;
	 
	/// <summary>
	/// Jumps allowed before touching ground again; jumpCounter counts those used and is reset to 0
	/// by a Ground collision.
	/// </summary>
	public int jumpCount;
	public int jumpCounter;

	public GameObject ground;
	public bool dead;

	private GameObject gameOverShade;
	private GameObject gameOverPopup;

	public bool grounded = true;
	private float groundRadius = 0.2f;

	public int jumpsInRun;

	/// <summary>
	/// False from the moment the player leaves the ground or jumps until the next Ground collision,
	/// so the landing sound plays once per landing.
	/// </summary>
	private bool landed = true;

	private GameObject jumpParticle;

	private Animator anim;			

	// Use this for initialization
	void Start () 
	{
		jumpParticle = GameObject.Find("JumpParticle");
		destroyerCollider = GameObject.Find("DestroyerCollider");
		
		gameOverPopup = GameObject.Find("GameOverAnimationHolder");
		gameOverShade = GameObject.Find("Shade");
		
		anim = transform.Find("Cat").GetComponent<Animator>();
		
		if(PlayerPrefs.GetInt("Music") == 1 && !SoundManager.themeMusic.isPlaying)
		{
			SoundManager.themeMusic.Play();
		}
		dead = false;
		GlobalVariables.gameStarted = false;
		
		jumpsInRun = 0;
	}

	void FixedUpdate () 
	{
		// True when any collider on the whatIsGround layers lies within 0.2 units of groundCheck.
		grounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, whatIsGround);
		
		if(!grounded)
		{
			landed = false;
		}
		
		anim.SetBool("Grounded", grounded);
		
		anim.SetFloat("vSpeed", rigidbody2D.velocity.y);
		
		if (GlobalVariables.gameStarted)
		{
			// Replaces only the horizontal velocity each step, so jumps and gravity keep control
			// of the vertical part.
			rigidbody2D.velocity = new Vector2(maxSpeed, rigidbody2D.velocity.y);
		}
	}

	void Update()
	{
		// The click that starts the game is consumed here; the else-if keeps that same click from
		// also counting as a jump.
		if(!GlobalVariables.gameStarted && Input.GetMouseButtonDown(0)) //input to go
		{
			GlobalVariables.gameStarted = true;
			
			anim.SetTrigger("Start");
			
			Destroy(GameObject.Find("Tutorial"));
		}		
		else if(jumpCounter < jumpCount && Input.GetMouseButtonDown (0) && GlobalVariables.gameStarted && dead == false && GlobalVariables.gamePaused == false) //input to jump
		{
			//vertical force to jump
			rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, jumpForce);
		
			//set the double jump
			jumpCounter ++;
			
			//jump animation
			anim.SetTrigger("Jump");		
			
			landed = false;
			if(!grounded)
			{
				jumpParticle.particleSystem.Play();
			}
			
			// Each jump in a chain plays its own sound and stops the other two: first jump1,
			// second jump2, third jump3; a fourth or later jump plays none.
			if(PlayerPrefs.GetInt("Sound") == 1 && jumpCounter == 1)
			{
				if(SoundManager.jump2.isPlaying)
				{
					SoundManager.jump2.Stop();
				}
				if(SoundManager.jump3.isPlaying)
				{
					SoundManager.jump3.Stop();
				}
				
				SoundManager.jump1.Play();
			}
			else if(PlayerPrefs.GetInt("Sound") == 1 && jumpCounter == 2)
			{
				if(SoundManager.jump1.isPlaying)
				{
					SoundManager.jump1.Stop();
				}
				if(SoundManager.jump3.isPlaying)
				{
					SoundManager.jump3.Stop();
				}
				
				SoundManager.jump2.Play();
			}
			else if(PlayerPrefs.GetInt("Sound") == 1 && jumpCounter == 3)
			{
				if(SoundManager.jump1.isPlaying)
				{
					SoundManager.jump1.Stop();
				}
				if(SoundManager.jump2.isPlaying)
				{
					SoundManager.jump2.Stop();
				}
				
				SoundManager.jump3.Play();
			}
			
			jumpsInRun ++;
		}
	}

	void Flip()
	{
		//flips the face of the cat
		facingRight = !facingRight;
		
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;		
	}
	
	void OnApplicationQuit()
	{
		PlayerPrefs.SetInt("TotalJumps", PlayerPrefs.GetInt("TotalJumps") + jumpsInRun);
	}
	
	void OnCollisionEnter2D(Collision2D col)
	{
		if(!dead)
		{
			if(col.collider.gameObject.tag == "Ground")
			{
				//resets the double jump
				jumpCounter = 0;
				
				// landed is still false only if the player was airborne since the last landing, so
				// repeated Ground contacts do not replay the sound.
				if(PlayerPrefs.GetInt("Sound") == 1 && !landed)
				{
					SoundManager.land.Play();
				}
				landed = true;
			}
			else if(col.collider.gameObject.tag == "Obstacle" || col.collider.gameObject.tag == "Grass")
			{
				dead = true;
				
				maxSpeed = 0;
				
				GameObject.Find("SoundManager").transform.parent = null;
				
				if(PlayerPrefs.GetInt("Sound") == 1)
				{
					SoundManager.puffSound.Play();
				}
				
				destroyerCollider.GetComponent<BoxCollider2D>().enabled = false;
				
				GameObject.Find("PauseButton").GetComponent<PauseButton>().player = null;
				GameObject.Find("PauseButton").GetComponent<PauseButton>().playerDiedSignal = true;
				
				GlobalVariables.gameStarted = false;
				
				rigidbody2D.fixedAngle = false;
				
				// Example: a score of 12 against a stored HighScore of 10 shows 12 and saves this
				// run's jumps and rounded seconds; the HighScore key itself is not written here.
				if(GlobalVariables.score > PlayerPrefs.GetInt("HighScore"))
				{
					GameObject.Find("HighScore").GetComponent<TextMesh>().text = GlobalVariables.score.ToString();
					PlayerPrefs.SetInt("LongestRunJumps", jumpsInRun);
					PlayerPrefs.SetInt("LongestRunTime", Mathf.RoundToInt(Time.timeSinceLevelLoad));
				}
				else
				{
					GameObject.Find("HighScore").GetComponent<TextMesh>().text = PlayerPrefs.GetInt("HighScore").ToString();
				}
				
				GameObject.Find("Puff").particleSystem.Play();
				Camera.main.GetComponent<CameraTracksPlayer>().player = null;
				
				PlayerPrefs.SetInt("TotalJumps", PlayerPrefs.GetInt("TotalJumps") + jumpsInRun);
				jumpsInRun = 0;

				PlayerPrefs.SetInt("TotalGamesPlayed", PlayerPrefs.GetInt("TotalGamesPlayed") + 1);

				if(PlayerPrefs.GetInt("Sound") == 1)
				{
					SoundManager.puffSound.Play();
				}
				
				if(PlayerPrefs.GetInt("Music") == 1)
				{
					SoundManager.themeMusic.Stop();
				}
				
				ZenvirixCMS.Instance.StartCMSAction("goInterstitial");
				
				Destroy(gameObject);
			}
		}
	}
}
