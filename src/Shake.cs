using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes its object's position for a moment and then puts it back where it was.
/// </summary>
public class Shake : MonoBehaviour {

	public enum ShakeType { explosion }

	Vector3 originalPos;
	bool isShaking;
	float shakeEnd;
	// explosion, the only type: 0.3 s of offsets up to 0.2 units.
	const float magnitude = 0.2f;

	/// <summary>
	/// A shake while one is running extends it instead of starting a second one, so the position
	/// saved by the first is the one restored.
	/// </summary>
	public void StartShake (ShakeType type) {
		shakeEnd = Time.time + 0.3f;
		if (!isShaking) {
			isShaking = true;
			originalPos = transform.position;
			StartCoroutine (ShakeRoutine ());
		}
	}

	// A new random offset from the saved position every frame until shakeEnd (game time).
	IEnumerator ShakeRoutine () {
		while (Time.time < shakeEnd) {
			transform.position = originalPos + new Vector3 (Random.Range (-magnitude, magnitude), Random.Range (-magnitude, magnitude), 0);
			yield return null;
		}
		transform.position = originalPos;
		isShaking = false;
	}

	// Disabling the object stops the coroutine, so the position is put back here.
	void OnDisable () {
		if (isShaking) {
			transform.position = originalPos;
			isShaking = false;
		}
	}
}
