/*
 * Destroys its game object when another script sets kill, or one second after Start, whichever
 * comes first.
 */
using UnityEngine;
using System.Collections;

[HideInInspector]
public class Dust : MonoBehaviour {

	public bool kill;

	void Start () {
		StartCoroutine(KillAnyway());
	}

	void Update () {
		if (kill) {
			Kill ();
		}
	}

	void Kill () {
		Destroy (gameObject);
	}

	IEnumerator KillAnyway () {
		yield return new WaitForSeconds (1f);
		Kill ();
	}
}
