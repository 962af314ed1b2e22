/*
 * Walks the object back and forth between its starting position and a second point, shifting each
 * end along x by a fresh random amount on every leg, while the walk clip loops. Start is a
 * coroutine that chains two MoveObject legs per loop. stop_all sets is_dead, which ends both
 * loops.
 */
using UnityEngine;
using System.Collections;

public class moving_between_points : MonoBehaviour
{
	public Transform pointb;
	public int min_random_amount;
	public int max_random_amount;
	public float speed = 3.0f;
	public float animation_speed = 1.0f;
	Vector3 pointB;
	bool is_dead;
	private Vector3 tempA;

	private void Awake()
	{
		GetComponent<Animation> () ["walk"].speed = animation_speed;
		pointB = pointb.transform.position;
	}
	IEnumerator Start() {
		Vector3 pointA = transform.position;
		tempA = pointA;
		while (!is_dead) {
			// Random.Range with int arguments returns a whole number from min_random_amount up to,
			// but not including, max_random_amount.
			Vector3 tempB = new Vector3 (pointB.x + Random.Range (min_random_amount, max_random_amount), pointB.y, pointB.z);
			yield return StartCoroutine (MoveObject (transform, tempA, tempB, (speed/1.3f)));
			tempA = new Vector3 (pointA.x + Random.Range (min_random_amount, max_random_amount), pointA.y, pointA.z);
			yield return StartCoroutine (MoveObject (transform, tempB, tempA, (speed/1.3f)));
		}
	}

	IEnumerator MoveObject (Transform thisTransform, Vector3 startPos, Vector3 endPos, float time) {
		float i = 0.0f;
		// i rises by deltaTime/time each frame, so a leg lasts about time seconds. Since speed/1.3
		// is passed as that time, speed 3 gives legs of about 2.3 seconds, and a larger speed
		// makes legs slower.
		float rate = 1.0f/time;
		while (i < 1.0f && !is_dead) {
			i += Time.deltaTime * rate;
			transform.LookAt (endPos);
			thisTransform.position = Vector3.Lerp (startPos, endPos, i);
			yield return null;
		}
	}

	void Update() {
		
		if (!GetComponent<Animation> ().IsPlaying ("walk")) {
			GetComponent<Animation> ().CrossFade ("walk",0.01f);
		}

	}

	public void stop_all()
	{
		// Setting is_dead also makes the loops in Start and MoveObject exit on their next check.
		if (!is_dead) {
			StopCoroutine ("MoveObject");
			StopCoroutine ("Start");
			is_dead = true;
		}
	}
}
