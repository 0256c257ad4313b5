/*
 * Moves the camera each physics step to the target's x plus an offset, at a fixed height and z of
 * -10. Other scripts can stop it following or shake it through iTween.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {
		
	public Transform target;
	public float xOffset;
	public float yOffset;
				
	private bool following;
	private float fixedYPos;
				
	private void Awake () {
		following = true;
		// The height is taken once here, so the camera never tracks the target vertically.
		fixedYPos = (transform.position.y + yOffset);
	}
		
	private void FixedUpdate () {
		if (following) {
			if (target != null) {
				transform.position = new Vector3(target.position.x + xOffset, fixedYPos, -10);
			} else {
				Debug.LogError("There is no target attached to this script!");
			}
		}
	}
	
	public void ScreenShake (Vector3 shakeAmount, float shakeDuration) {
		iTween.ShakePosition(gameObject, shakeAmount, shakeDuration);
		following = true;
	}
	
	public void UnFollow () {
		following = false;
	}
}
