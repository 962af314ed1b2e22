/*
 * Turns the rabbit into a corpse when died is called. It disables both movement scripts, stops
 * animation and spawns two blood effects. From then on, Update plays the death clip once and then
 * holds the dead_body clip.
 */
using UnityEngine;

public class rabbit_dead : MonoBehaviour {


	bool is_dead;
	public rabbit_running obj1;
	public rabbit_run_from_beast obj2;

	public GameObject blood_prefab;
	public GameObject blood_falldown_prefab;

	bool dead_body;

	// Use this for initialization
	void Start () {


		
	}
	
	// Update is called once per frame
	void Update () {
	
		if (is_dead) {
			// dead_body records that death has started, so this branch fires once. After that clip
			// ends, the next branch cross-fades to dead_body.
			if (!GetComponent<Animation> ().IsPlaying ("death") && !dead_body) {
				dead_body= true;
				GetComponent<Animation> ().CrossFade ("death", 0.01f);

			}

			if (dead_body && !GetComponent<Animation> ().IsPlaying ("death")) {

				GetComponent<Animation> ().CrossFade ("dead_body",0.1f);

			}



		}


	}
	public void died()
	{
		// The guard makes repeat calls do nothing, so blood spawns only once.
		if (!is_dead) {
			obj1.enabled = false;
			obj2.enabled = false;
			GetComponent<Animation> ().Stop ();



			is_dead = true;

			Instantiate (blood_prefab, transform.position, transform.rotation);
			Instantiate (blood_falldown_prefab, transform.position, transform.rotation);
		}

	}
}
