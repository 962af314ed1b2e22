/*
 * Sends a wolf running to a goal once permission is granted. Reaching the goal tells the object
 * tagged game_status that the player lost. Start sets the goal: for random_target, the clue's
 * position with z shifted, or zero without a clue; for given_target, exact_target's position.
 * grant_permission is called from Start when special_permission_for_run is set, or from outside.
 * It fills a zero goal from target_array, disables the walking scripts and starts the run.
 */
using UnityEngine;

public class wolf_escap : MonoBehaviour {

	public bool random_target;
	public bool given_target;
	public Transform exact_target;
	public Transform clue_random_target;
	public Transform[] target_array;
	public wolf_walking_target obj1;
	public moving_between_points obj2;
	public float run_speed = 0.06f;
	public float running_animation_speed = 1f;

	public bool special_permission_for_run;
	bool run_permission;
	Vector3 target;
	GameObject status;

	bool flag_game_finish;
	float start_speed = 0.02f;
	float speed_incremental = 0.01f;
	float start_animation_speed = 0.01f; 


	// Use this for initialization
	void Start () {

		if (random_target) {
			if (clue_random_target != null) {
				// The int overload gives a z shift from -15 to 14.
				target = new Vector3 (clue_random_target.position.x, clue_random_target.position.y, clue_random_target.position.z + (Random.Range (-15, 15)));
			} else if (clue_random_target == null) {
		
				target = Vector3.zero;
			}
		} else if (given_target) {
			target = exact_target.position;
		}
		GetComponent<Animation> ()["run"].speed = running_animation_speed;

		status = GameObject.FindGameObjectWithTag("game_status"); 
		if (special_permission_for_run) {
			grant_permission ();	
		}
	}

	// Update is called once per frame
	void Update () {
		if (game_gui.is_paused) {
			return;
		}

		if (run_permission) {

			if (random_target) {
				transform.position = Vector3.MoveTowards (transform.position, target, run_speed*1.8f);
				transform.LookAt (target);
			} else if (given_target) {

	
				// Given-target runs ease in. Each frame, start_speed moves toward run_speed*1.8 by
				// the factor speed_incremental*1.5, while speed_incremental climbs by 0.002 from
				// 0.01 for about 500 frames. With run_speed 0.06, the first frame gives 0.02 +
				// (0.108 - 0.02) * 0.015 = 0.02132.
				if (speed_incremental <= 1.0f) {
					start_speed = Mathf.Lerp (start_speed, run_speed * 1.8f, (speed_incremental *1.5f));
					start_animation_speed = Mathf.Lerp (start_animation_speed, running_animation_speed, speed_incremental);
					GetComponent<Animation> () ["run"].speed = start_animation_speed;
					speed_incremental += 0.002f; 
				}
				transform.position = Vector3.MoveTowards (transform.position, target, start_speed);
				transform.LookAt (target);
			}

			if (!GetComponent<Animation> ().IsPlaying ("run")) {
				if (given_target || random_target) {
					GetComponent<Animation> ().CrossFade ("run",0.01f);
				}
			}

			if (!flag_game_finish) {
				// MoveTowards sets the position exactly to the target once it is within one step,
				// so this comparison is met on arrival. flag_game_finish keeps the message to one
				// send.
				if (transform.position == target) {
					flag_game_finish = true;
					// status is looked up again in case Start found none.
					if (status == null) {
						status= GameObject.FindGameObjectWithTag ("game_status"); 
					}
					status.SendMessage ("player_lost");

				}
			}
		}
	}

	public void grant_permission()
	{
		// Vector3.zero stands for "no goal yet". The loop keeps the entry whose direction is
		// closest to the wolf's forward direction. Vector3.Angle returns 0 to 180, so the starting
		// 360 always loses to the first entry. If target_array is empty, the goal stays zero.
		if (target == Vector3.zero) {

			float were_far = 360.0f;
			foreach (Transform items in target_array) {

				float angle_btw = Vector3.Angle (transform.forward, (items.position - transform.position));
				angle_btw = Mathf.Abs (angle_btw);

				if (angle_btw < were_far) {
					were_far = angle_btw;
					target = items.position;
				}
			}
		}


	
		if (!run_permission) {
			run_permission = true;
			obj1.enabled = false;
			if (obj2 != null && obj2.enabled) {
				obj2.stop_all ();
				obj2.enabled = false;
			}
		}

	}
}
