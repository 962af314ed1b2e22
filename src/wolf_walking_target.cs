/*
 * Walks a wolf toward where target_trans stood at Start and, on arrival, tells game_status the
 * player lost. triggered, sent by a fleeing rabbit, switches the wolf to chasing that rabbit at
 * chase speed with the run clip. Update moves the wolf and picks the clip name. LateUpdate keeps
 * that clip playing.
 */
using UnityEngine;

public class wolf_walking_target : MonoBehaviour {
	
	public bool walking_towards_target;
	public float chase_speed= 0.08f;
	public float chase_animation_speed = 1f;
	public float walking_animation_speed = 1f;
	public float walking_speed= 0.04f;
	public bool catch_target;
	public Transform target_trans;

	Vector3 target_pos;
	string current_animtion;
	float distance =100f;
	int max_counter = 15;
	Transform prey_trans;
	bool flag_game_finish;
	int counter;
	float max_value = 0.5f;

	// Use this for initialization
	void Start () {

		// The target is sampled once, so moving target_trans later only changes where the wolf
		// looks, not where it walks.
		target_pos = target_trans.position; 
		GetComponent<Animation> ()["walk"].speed = walking_animation_speed;


	}

	// Update is called once per frame
	void Update () {
		if(game_gui.is_paused)
		{
			return;
		}
		if (walking_towards_target) {
			current_animtion = "walk";

			// distance starts at 100 and is re-measured every 16th frame, as counter runs 0 to 15.
			// Walking stops when the wolf sits exactly on target_pos or the last measurement is
			// under 0.5.
			if (transform.position != target_pos && distance>max_value) {
				transform.position = Vector3.MoveTowards (transform.position, target_pos, walking_speed*1.4f);
				transform.LookAt (target_trans);


				if (counter >= max_counter) {
					counter = 0;
					distance = Vector3.Distance (transform.position, target_pos);

				} else {
					counter++;
				}

			} else if((!catch_target || (distance < max_value ))){

				// flag_game_finish limits the player_lost message to a single send.
				if (!flag_game_finish) {
					flag_game_finish = true;

					GameObject status= GameObject.FindGameObjectWithTag ("game_status"); 
					status.SendMessage ("player_lost",false);
				}
			}
		}

		if (catch_target) {
			current_animtion = "run";
			// prey_trans is assigned only by triggered, so chasing depends on that call having
			// arrived.
			transform.position = Vector3.MoveTowards (transform.position, prey_trans.position, chase_speed*1.8f);
			transform.LookAt (prey_trans.position);
		}


	}
	void LateUpdate()
	{
		if (walking_towards_target && (!GetComponent<Animation> ().IsPlaying (current_animtion))) {
			GetComponent<Animation> ().CrossFade (current_animtion,0.01f);
		}
		if (catch_target && (!GetComponent<Animation> ().IsPlaying (current_animtion))) {
			GetComponent<Animation> ().CrossFade (current_animtion,0.01f);
		}

	}
	public void triggered(Transform prey)
	{
		prey_trans = prey;
		walking_towards_target = false;
		catch_target = true;
		// The chase clip speed is set here because Start only configured the walk clip.
		GetComponent<Animation> ()["run"].speed = chase_animation_speed;

	}
}
