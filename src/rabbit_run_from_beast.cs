/*
 * Once see_and_run gives a rabbit a flee point, it plays the see clip and watches the beast. When
 * the beast comes within distance_to_run, it runs to that point and sends the beast "triggered"
 * with its own transform. The beast is found by tag when none is assigned, and a paused game skips
 * movement.
 */
using UnityEngine;

public class rabbit_run_from_beast : MonoBehaviour {


	public GameObject beast;
	public string see_animation;
	public string beast_tag;
	public float distance_to_run;
	public float running_speed = 0.05f;

	Vector3 target_to_run;
	int waiter;
	float distance;
	bool see;

	bool run_for_life;

	// Use this for initialization


	void Start () {
		

		if (beast == null)
		{
			beast = GameObject.FindGameObjectWithTag (beast_tag);
		}


	}
	
	// Update is called once per frame
	void Update () {
		if (game_gui.is_paused) {
			return;
		}
	
		if (see) {
			if (!GetComponent<Animation> ().IsPlaying (see_animation)) {
				GetComponent<Animation> ().CrossFade (see_animation, 0.01f);
			}
		}
		if (run_for_life) {
			if (!GetComponent<Animation> ().IsPlaying ("run")) {
				GetComponent<Animation> ().CrossFade ("run", 0.01f);
			}
			// The step is a fixed running_speed per frame, not scaled by time, so ground covered
			// per second grows with frame rate.
			transform.position = Vector3.MoveTowards(transform.position, target_to_run, running_speed);
			transform.LookAt(target_to_run);
		}
	}
	void LateUpdate () {
		if (beast != null) {
			// waiter counts from 0 to 16, so the distance is measured only every 17th LateUpdate
			// and the cached value can lag.
			if (waiter > 15) {
				waiter = 0;
				distance = Vector3.Distance (transform.position, beast.transform.position);
			} else {
				waiter++;
			}
		}
		// distance starts at 0 and stays there without a beast. A rabbit told to see before the
		// first measurement therefore flees at once when distance_to_run is positive.
		if (distance < distance_to_run && !run_for_life && see) {
			see = false;
			run_for_life = true;
			if (beast != null) beast.SendMessage ("triggered", transform);
		}

	}

	public void see_and_run (Vector3 target_run) {
		target_to_run = target_run;
		see = true;
	}

}
