/*
 * Runs a rabbit back and forth along z between intial_z and final_z, turning when it passes
 * con_i_z or con_f_z, and keeps the run clip looping. A stand_and_watch rabbit stops after its
 * first trip toward final_z. It turns to face intial_z, hands off to rabbit_run_from_beast with a
 * flee point 100 units past intial_z, and disables itself. LateUpdate's death branches run while
 * die is set. bealive clears die after 1.5 seconds and restores the start pose.
 */
using UnityEngine;
using System.Collections;

public class rabbit_running : MonoBehaviour {

	public float intial_z = 202.0f;
	public float final_z = 180.0f;
	public float con_i_z = 200.0f;
	public float con_f_z = 182.0f;
	public bool stand_and_watch;
	bool flag_reverse;
	bool die;
	Vector3 start_position;
	Quaternion start_rotation;
	bool is_dead_body;

	rabbit_run_from_beast run_from_beast;

	// Use this for initialization
	void Start () {

		// The start place is copied, so bealive puts the rabbit back there.
		start_position = transform.position;
		start_rotation = transform.rotation;

		if( stand_and_watch)
		{
			// run_from_beast is only looked up for watching rabbits, which are the only ones that
			// reach the branch calling it.
			run_from_beast = gameObject.GetComponent<rabbit_run_from_beast>();
		}
	}
	bool finish_the_job;
	// Update is called once per frame
	void Update () {
		if (game_gui.is_paused) {
			return;
		}

		// With the defaults, a rabbit at z 190 runs toward 202. Past z 200, flag_reverse turns on
		// and it heads for 180. Below 182, it turns back, or hands off if watching. The con_
		// thresholds lie inside the end points, so the turn comes before MoveTowards reaches its
		// target.
		if (transform.position.z > con_i_z && !flag_reverse) {
			flag_reverse = true;
		} else if (transform.position.z < con_f_z && flag_reverse && !stand_and_watch) {
			flag_reverse = false;
		} else if (transform.position.z < con_f_z && flag_reverse && stand_and_watch && !finish_the_job) {
			transform.LookAt(new Vector3(transform.position.x,transform.position.y,intial_z));
			run_from_beast.see_and_run(new Vector3(transform.position.x, transform.position.y, intial_z+100.0f));
			finish_the_job= true;
			// Disabling stops Update and LateUpdate here, so movement and animation now belong to
			// rabbit_run_from_beast.
			enabled = false;
		}
		if (flag_reverse && !die && !finish_the_job) {
			// Each step is a fixed 0.05 units per frame, not scaled by time.
			transform.position = Vector3.MoveTowards (transform.position, new Vector3(transform.position.x, transform.position.y, final_z), 0.05f);
			transform.LookAt(new Vector3(transform.position.x, transform.position.y, final_z));
		} else if(!die && !finish_the_job) {
			transform.position = Vector3.MoveTowards (transform.position, new Vector3(transform.position.x, transform.position.y, intial_z), 0.05f);
			transform.LookAt(new Vector3(transform.position.x, transform.position.y, intial_z));
		}
	}

	void LateUpdate () {

		if (!GetComponent<Animation> ().IsPlaying ("run") && !die) {
			GetComponent<Animation> ().CrossFade ("run", 0.01f);
		}

		if (die) {
			// is_dead_body records that death has started. Each later frame then cross-fades to
			// dead_body over 0.2 seconds.
			if (!GetComponent<Animation> ().IsPlaying ("death") && !is_dead_body) {
				is_dead_body = true;
				GetComponent<Animation> ().CrossFade ("death", 0.01f);
			}
			else if(is_dead_body){
				GetComponent<Animation> ().CrossFade ("dead_body", 0.2f);
			}
		}

	}

	IEnumerator bealive()
	{
		yield return new WaitForSeconds (1.5f);
	
		die= false;
		transform.position = start_position;
		transform.localRotation = start_rotation;

	}
}
