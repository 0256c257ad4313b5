using UnityEngine;

public class PlayerController : MonoBehaviour {

	public GameManager manager;

	//the player died, so the game is over
	public void Kill () {
		manager.GameOverMenu(true);
	}
}
