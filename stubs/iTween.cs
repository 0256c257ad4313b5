// Small working replacement for iTween: only ShakePosition, which CameraScript calls.
using UnityEngine;

public class iTween : MonoBehaviour {

	Vector3 amount, origin;
	float end;

	// Moves the target by up to amount on each axis around where it stood for time seconds, then puts it back.
	public static void ShakePosition (GameObject target, Vector3 amount, float time) {
		var shake = target.AddComponent<iTween>();
		(shake.amount, shake.origin, shake.end) = (amount, target.transform.position, Time.time + time);
	}

	void Update () {
		transform.position = origin;
		if (Time.time >= end) Destroy(this);
		else transform.position += new Vector3(Random(amount.x), Random(amount.y), Random(amount.z));
	}

	static float Random (float range) => (float)(System.Random.Shared.NextDouble() * 2 - 1) * range;
}
