using UnityEngine;

public class FrontCollider : MonoBehaviour {

	private PlayerController player;

	void Awake () {
		// This trigger must sit on a child of the player.
		player = GetComponentInParent<PlayerController>();

	}
	
	//so, this hit the FrontCollider with its own collider
	void OnTriggerEnter2D( Collider2D hit ) {
		//if the player's front hit something...
		if (hit.gameObject.tag == "floor" || hit.gameObject.tag == "hazard") {

			//call the game OVER!
			player.Kill();
		}
	}
}
