/*
 * Kills a wolf or bear. dead makes the Rigidbody kinematic, disables each assigned movement and AI
 * component, and lowers the matching count in game_gui. It also awards a point for enemies and
 * spawns blood. Update calls dead itself when the animal drops below y 0, or below depth_level
 * when check_dead is set. Afterward, Update pins the body to the saved position and plays death,
 * then dead.
 */
using UnityEngine;

public class wolf_dead : MonoBehaviour {

	public bool is_bear;
	public bool is_enemy;
	public bool check_dead;
	public wolf_walking_target obj1;
	public moving_between_points obj2;
	public dead_see_AI obj3;
	public wolf_escap obj4;
	public bear_run_randomly obj5;
	public bear_walking_towards_target obj6;
	public GameObject blood_prefab;
	public GameObject blood_falldown_prefab;

	bool dead_body;
	bool is_dead;
	/// <summary>
	/// i starts at 4, so the first Update samples second_last_pos at once.
	/// </summary>
	int i=4;
	Vector3 last_pos;
	Vector3 second_last_pos;
	public float depth_level =9f;

	// Use this for initialization
	void Start () {

		is_dead = false;
	}
	
	// Update is called once per frame
	void Update () {

		if (check_dead) {
			if (transform.position.y < depth_level && !is_dead) {
				print ("depth checking made him die");
				dead ();
			}
		}

		if (is_dead) {
			transform.position = second_last_pos;

			if (!GetComponent<Animation> ().IsPlaying ("death") && !dead_body) {
				dead_body= true;
				GetComponent<Animation> ().CrossFade ("death", 0.01f);

			}

			if (dead_body && !GetComponent<Animation> ().IsPlaying ("death")) {

				GetComponent<Animation> ().CrossFade ("dead",0.1f);

			}

		}

		if (!is_dead) {
			last_pos = transform.position;
			// The position is saved every fifth frame (i counts 0 to 3, then samples at 4). The
			// corpse is placed at this sample, which is up to a few frames older than the fall.
			if (i >= 4) {

				if (transform.position.y < 0) {

					dead ();

				}

				i = 0;
				second_last_pos = transform.position;
			}
			else
			{
				i++;
			}


		}

	}
	public void dead()
	{
		// The Rigidbody turns kinematic on every call, including repeats. Everything below runs
		// only once.
		GetComponent<Rigidbody> ().isKinematic = true;

		if (!is_dead) {
			// obj1 has no null check, unlike obj2 to obj6, so it must be assigned.
			obj1.enabled = false;

			GetComponent<Animation> ().Stop ();

			if (obj2 != null && obj2.enabled) {

				// The constraints are cleared first, so only Y position ends up frozen.
				GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;
				GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionY;
				obj2.stop_all ();
				obj2.enabled = false;
			}
			if (obj3 != null) {
				obj3.enabled = false;
			}
			if (obj4 != null) {
				obj4.enabled = false;
			}
			if (obj5 != null) {
				obj5.enabled = false;
			}
			if (obj6 != null)
			{
				obj6.stop_all ();
				obj6.enabled = false;
			}
			is_dead = true;

			if (is_bear) {
				game_gui.bears_no--;
			} else {
				game_gui.wolves_no--;
			}
			transform.position = second_last_pos;
			Instantiate (blood_prefab, second_last_pos, transform.rotation);
			Instantiate (blood_falldown_prefab, second_last_pos, transform.rotation);

			if (is_enemy) {
				game_status.game_points++;
			}
		}
	}
}
