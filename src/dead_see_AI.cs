/*
 * Sends grant_permission to this object once any object in all_others has a kinematic Rigidbody
 * and is within min_angle of forward or within 5 units and 90 degrees; in radar mode, it is enough
 * to be within min_distance. The scan runs every 11th frame, and granting stops all further
 * checks.
 */
using UnityEngine;

public class dead_see_AI : MonoBehaviour {


	public GameObject [] all_others;
	public float min_distance = 25f;
	public int min_angle = 30;
	public bool radar_system;
	public bool optimized;
	private int optimized_value = 10;
	float angle;
	bool flag_dead;
	float distance = 1;
	bool flag;
	int optimizer_counter;

	// Use this for initialization
	void Start () {
	
		
	
	}
	
	// Update is called once per frame
	void Update () {

		if (flag_dead)
			return;

		if (optimizer_counter >= optimized_value) {
			optimizer_counter = 0;
			check_dead_and_angle();
		} else {
			optimizer_counter++;
		}


		// angle starts at 0, so this waits until a scan has measured one.
		if (!radar_system && angle != 0) {

			if (Mathf.Abs (angle) < min_angle || (distance < 5 && Mathf.Abs (angle) < 90)) {
					gameObject.SendMessage ("grant_permission");
					flag_dead = true;
			}

		}

		if (radar_system && flag) {

			if (distance < min_distance) {
				gameObject.SendMessage ("grant_permission");
				flag_dead= true;
			}
			
		}
		


	}


	void check_dead_and_angle()
	{
		foreach (GameObject temp in all_others) {
			
			if (temp.GetComponent<Rigidbody> ().isKinematic) {
				
				if (!flag) {				
					flag = true;				
				}
				
				if (!radar_system) {					
					// With several kinematic objects, the last one in the array sets angle and
					// distance.
					angle = Vector3.Angle (transform.forward, temp.transform.position - transform.position);
					distance = Vector3.Distance (transform.position, temp.transform.position);
				} else if (radar_system) {					
					distance = Vector3.Distance (transform.position, temp.transform.position);
				}		
				
			}
			
			
			
		}
	}

}
