using UnityEngine;

public class Hazard : MonoBehaviour {
	
	/// <summary>
	/// The tag must be exactly "player". The PlayerController must be on the same object as the
	/// collider that touches the hazard.
	/// </summary>
	void OnTriggerEnter2D( Collider2D hit ) {
		
		//If what hit the hazard is the player...
		if (hit.gameObject.tag == "player") {
			
			//tell the player it died
			hit.gameObject.GetComponent<PlayerController> ().Kill ();
		}
	}
}
