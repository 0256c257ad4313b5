using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {

	public bool startMenu;
	[HideInInspector]
	public int score = 0;
	public bool gameOver;
	public float speed;

	public RetryCounter counter;

	public UnityEngine.UI.Text scoreText;
	public UnityEngine.UI.Button playButton;
	public UnityEngine.UI.Button leaderBoardButton;
	public UnityEngine.UI.Button restartButton;
	public UnityEngine.UI.Button achievementButton;

	public UnityEngine.UI.Image logoImage;

	public AudioClip scoreSound;
	public AudioClip deathSound;

	public UnityEngine.UI.Image exitButton;
	public UnityEngine.UI.Text buttonText;

	private bool exit;
	private bool fading;

	void Awake () {
		score = 0;
		scoreText.gameObject.SetActive(false);
		startMenu = true;
		gameOver = false;

		exitButton.enabled = false;
		buttonText.enabled = false;
	}

	void Start () {
	}

	void Update () {
		//print out the score to the scoreText
		scoreText.text = score.ToString();

		// Runs every frame, hiding the menus whenever neither startMenu nor gameOver is set.
		PlayMenu();
		


		//if esc is pressed...
		if (Input.GetKeyDown(KeyCode.Escape)) {
			
			//if the game is at a menu...
			if ((startMenu && !fading && !exit) || (gameOver && !fading && !exit)) {
				
				//make sure it is visible
				Color newExitColor = exitButton.color;
				newExitColor.a = 1f;
				exitButton.color = newExitColor;
				exitButton.enabled = true;
				
				Color newButtonColor = buttonText.color;
				newButtonColor.a = 1f;
				buttonText.color = newButtonColor;
				buttonText.enabled = true;
				
				//set exit to true now, letting the game know that the game is exitting
				exit = true;
				
				StartCoroutine(Exit ());        //then run an exit coroutine 
				
			//if the user is quitting...
			} else if (fading || exit) {
				Debug.Log ("Quitting!");
                Application.Quit ();            //QUIT!          
			}
		}
	}

	/// <summary>
	/// The loop body runs once, because exit is cleared at its end. The prompt waits 2 seconds,
	/// then fades. After the fade, Escape shows the prompt again.
	/// </summary>
	private IEnumerator Exit () {
		while (exit) {
			Debug.Log ("In exit");
			yield return new WaitForSeconds (2);

			//set fading to true
			fading = true;  
			//run the fadeout coroutine while it fades out
			StartCoroutine(FadeOut());
			
			//set exit to false now, since we are at the end of the coroutine
			exit = false;
		}           
	}   
	
	private IEnumerator FadeOut () {
		while (fading) {
			
			//if the exit and the buttonText are still visible...
			if (exitButton.color.a > 0.010f) {
				
				//then esentially set the alpha in the colors of both to fade
				Color c = exitButton.color;
				Color b = buttonText.color;
				
				// Each frame removes deltaTime*speed of the remaining alpha. For example, speed 6
				// at 60 fps removes about 10% per frame. A speed of 0 never fades the prompt.
				b.a = Mathf.Lerp(buttonText.color.a, 0, Time.deltaTime * speed);
				c.a = Mathf.Lerp(exitButton.color.a, 0, Time.deltaTime * speed);
				
				buttonText.color = b;
				exitButton.color = c;
				
				//if none of them are visible... (basically the alpha of exitButton is 0
			} else {
				buttonText.enabled = false;
				exitButton.enabled = false;
				fading = false;
			}
			yield return new WaitForEndOfFrame();
		}
	}

	public void StartMenu (bool menu) {
		startMenu = menu;
		// The start menu is not shown while gameOver is set.
		if (startMenu && !gameOver) {
			playButton.gameObject.SetActive(true);
			leaderBoardButton.gameObject.SetActive(true);
			logoImage.gameObject.SetActive(true);
			achievementButton.gameObject.SetActive(true);
			scoreText.gameObject.SetActive(false);
			restartButton.gameObject.SetActive(true);
		}
	}

	public void GameOverMenu (bool game) {
		gameOver = game;

		// This runs only outside the start menu. The "makeBig" value of 1 drives the score text's
		// enlarge animation.
		if (gameOver && !startMenu) {
			//then GAME OVER is set to active, get it out
			leaderBoardButton.gameObject.SetActive(true);
			achievementButton.gameObject.SetActive(true);
			restartButton.gameObject.SetActive(true);
			scoreText.gameObject.SetActive(true);
			
			scoreText.gameObject.GetComponent<Animator>().SetFloat("makeBig", 1);

			//play the death sound when the game is over
			audio.PlayOneShot(deathSound);
		} else if (!gameOver && scoreText.IsActive()) {
			scoreText.gameObject.GetComponent<Animator>().SetFloat("makeBig", 0);
		}
	}

	private void PlayMenu () {
		if (!gameOver && !startMenu) {
			//hide the menu in-game and show the score
			playButton.gameObject.SetActive(false);
			leaderBoardButton.gameObject.SetActive(false);
			logoImage.gameObject.SetActive(false);
			achievementButton.gameObject.SetActive(false);
			restartButton.gameObject.SetActive(false);
			scoreText.gameObject.SetActive(true);
		}
	}

	public void AddScore (int points) {
		//goes through and adjusts the score with every item grab based on what it is worth
		score += points;

		//plays the score sound when the score is changed
		audio.PlayOneShot(scoreSound);
	}

	public void RestartLevel () {
		Application.LoadLevel("level_01");
	}
}
