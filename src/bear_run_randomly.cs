/*
 * Runs this object toward target_transform, re-rolling a random z offset periodically, until its
 * absolute x comes within 3 units of the target's; it then reports player_lost once to the object
 * tagged game_status. Nothing happens while game_gui.is_paused is set, and the run animation
 * restarts whenever it stops. inverse flips the test for an approach from the other side.
 */
using UnityEngine;

public class bear_run_randomly : MonoBehaviour {

	public float running_speed = 0.2f;
	public float running_animation_speed = 1.5f;
	public Transform target_transform;

	private Vector3 target;
	public float min_random_value = -15;
	public float max_random_value = 15;
	/// <summary>
	/// Starting at 32 picks a target on the first frame, then a new one every 31 frames.
	/// </summary>
	private int iterator = 32;
	private bool flag_game_finish;
	public bool inverse;
	public float target_x;

	// Use this for initialization
	void Start () {

		target_x = Mathf.Abs (target_transform.position.x);
	}
	
	// Update is called once per frame
	void Update () {
	
		if (game_gui.is_paused) {
			return;
		}

		if (!GetComponent<Animation> ().IsPlaying ("run")) {
			GetComponent<Animation> () ["run"].speed = running_animation_speed;
			GetComponent<Animation> ().CrossFade ("run", 0.01f);
		}

		if (iterator >= 30) {
			iterator = 0;

			target = new Vector3 (target_transform.position.x,
			                      transform.position.y,
			                      target_transform.position.z + Random.Range (min_random_value, max_random_value));

		} else {
			iterator ++;
		}

		if (!inverse) {
			// With target_x 50, running stops once |x| reaches 47.
			if (Mathf.Abs (transform.position.x) < target_x - 3) {

				transform.position = Vector3.MoveTowards (transform.position, target, running_speed * 1.8f);
				transform.LookAt (target);

			} else {
				// The flag keeps the message to a single send.
				if (!flag_game_finish) {
					flag_game_finish = true;
					GameObject game_status = GameObject.FindGameObjectWithTag ("game_status");
					game_status.SendMessage ("player_lost", false);
				}
			}
		} else {
			if (Mathf.Abs (transform.position.x) > target_x + 3) {

				transform.position = Vector3.MoveTowards (transform.position, target, running_speed * 1.8f);
				transform.LookAt (target);
				
			} else {
				if (!flag_game_finish) {
					flag_game_finish = true;
					GameObject game_status = GameObject.FindGameObjectWithTag ("game_status");
					game_status.SendMessage ("player_lost", false);
				}
			}
		}


	}

}
