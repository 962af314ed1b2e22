using UnityEngine;
using System.Collections;

/// <summary>
/// Shakes the car briefly each time a bear's hit sends "DoShake".
/// </summary>
public class car_shake : MonoBehaviour {

	public float shake_amount = 0.1f;
	public int shake_frames = 15;

	void DoShake () {
		StartCoroutine (shake ());
	}

	IEnumerator shake () {
		// Each offset is taken back the next frame, so the car ends where it would have been.
		for (int i = 0; i < shake_frames; i++) {
			Vector3 offset = new Vector3 (Random.Range (-shake_amount, shake_amount), 0, Random.Range (-shake_amount, shake_amount));
			transform.position += offset;
			yield return null;
			transform.position -= offset;
		}
	}
}
