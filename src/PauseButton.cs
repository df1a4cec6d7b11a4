/*
 * Places the pause button and score holder against the interface camera, pauses the run from a
 * click or the Escape key, and shows the game-over panel once playerDiedSignal is raised. Pausing
 * needs a Player-tagged object that is not dead, a started game and no pause already in effect. It
 * stops time, disables the player's movement and plays the shade and panel animations.
 * UnpauseGame, called by the continue button, restores the sprite, panel and movement through the
 * player stored at pause time.
 */
using UnityEngine;
using System.Collections;

public class PauseButton : MonoBehaviour
{
    //reference to the game object of the player in the current scene
    public GameObject player;

    //the sign of the button when the game is paused
    public Sprite paused;

    //sign in the normal game
    public Sprite unpaused;

    //animator for the black background when the player plays the game
    private Animator shadeAnimator;

    //score text object in the pause panel
    private TextMesh pauseScore;

    //animator of the pause panel
    private Animator anim;

    //boolean value for the game over panel
    private bool gameOverPopup;

    /// <summary>
    /// Set from outside; Update reacts to it once, guarded by gameOverPopup.
    /// </summary>
    public bool playerDiedSignal = false;

    void Awake()
    {
        //getting the animator and the pause panel
        anim = GameObject.Find("PauseMenuAnimationHolder").GetComponent<Animator>();

        //getting the shader of the panel
        shadeAnimator = GameObject.Find("Shade").GetComponent<Animator>();

        //getting the score text of the pause panel
        pauseScore = GameObject.Find("PauseScore").GetComponent<TextMesh>();

        //reference to the interface camera
        Camera interfaceCamera = GameObject.Find("InterfaceCamera").GetComponent<Camera>();

        // Viewport coordinates run from 0 to 1, so x is taken 8% across and y 76% up the interface
        // camera, which keeps the button at the same screen spot at any resolution.
        transform.position = new Vector3(interfaceCamera.ViewportToWorldPoint(new Vector2(0.08f, 0)).x, interfaceCamera.ViewportToWorldPoint(new Vector2(0, 0.76f)).y, transform.position.z);

        // Narrower screens, such as 4:3 at about 1.33, get the score holder at half scale; 16:9 at
        // about 1.78 keeps its scale. Both place it 58% up.
        if (Camera.main.aspect < 1.4f)
        {
            GameObject.Find("ScoreHolder").transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            GameObject.Find("ScoreHolder").transform.position = new Vector3(interfaceCamera.ViewportToWorldPoint(new Vector2(0.08f, 0)).x, interfaceCamera.ViewportToWorldPoint(new Vector2(0, 0.58f)).y, transform.position.z);
        }
        else
        {
            GameObject.Find("ScoreHolder").transform.position = new Vector3(interfaceCamera.ViewportToWorldPoint(new Vector2(0.08f, 0)).x, interfaceCamera.ViewportToWorldPoint(new Vector2(0, 0.58f)).y, transform.position.z);
        }

        GetComponent<SpriteRenderer>().sprite = unpaused;
    }

    void OnMouseDown()
    {
        player = GameObject.FindGameObjectWithTag("Player");

        if (player != null)
        {
            if (GlobalVariables.gameStarted)
            {
                if (!player.GetComponent<PlayerMovement>().dead)
                {
                    if (!GlobalVariables.gamePaused)
                    {
                        PauseGame();
                    }

                }

            }

            // The click sound plays whenever a player exists, even when no pause happens.
            if (PlayerPrefs.GetInt("Sound") == 1)
            {
                SoundManager.buttonSound.Play();
            }
        }
    }

    private void PauseGame()
    {
        GetComponent<SpriteRenderer>().sprite = paused;
        GlobalVariables.gamePaused = true;
        pauseScore.text = GlobalVariables.score.ToString();
        // A timeScale of 0 freezes scaled time, and disabling PlayerMovement also stops its
        // Update.
        Time.timeScale = 0;
        shadeAnimator.Play("ShadePopup");
        anim.Play("PausePopup");
        player.GetComponent<PlayerMovement>().enabled = false;
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            SoundManager.popupSound.Play();
        }
    }

    public void UnpauseGame()
    {
        GetComponent<SpriteRenderer>().sprite = unpaused;
        anim.Play("PausePopupLeave");
        player.GetComponent<PlayerMovement>().enabled = true;
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            SoundManager.popupSound.Play();
        }
        // Clearing player here means the next pause looks it up again by tag.
        player = null;

    }

    private IEnumerator GameOverPopupAnimation()
    {
        // WaitForSeconds counts scaled time, so the 0.7 s delay passes only while Time.timeScale
        // is above zero.
        yield return new WaitForSeconds(0.7f);

        GameObject.Find("GameOverScore").GetComponent<TextMesh>().text = GlobalVariables.score.ToString();
        GameObject.Find("Shade").GetComponent<Animator>().Play("ShadePopup");
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            SoundManager.gameOver.Play();
        }
        GameObject.Find("GameOverAnimationHolder").animation.Play();
    }

    void Update()
    {

        if (playerDiedSignal && !gameOverPopup)
        {
            StartCoroutine(GameOverPopupAnimation());
            // Setting the flag keeps the coroutine from starting again on later frames while
            // playerDiedSignal stays true.
            gameOverPopup = true;

        }

        // Escape repeats the click path, sound included, so the Android back key also pauses.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            player = GameObject.FindGameObjectWithTag("Player");
            if (player != null)
            {


                if (GlobalVariables.gameStarted)
                {
                    if (!player.GetComponent<PlayerMovement>().dead)
                    {
                        if (!GlobalVariables.gamePaused)
                        {
                            PauseGame();
                        }

                    }

                }

                if (PlayerPrefs.GetInt("Sound") == 1)
                {
                    SoundManager.buttonSound.Play();
                }
            }
        }
    }
}
