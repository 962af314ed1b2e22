using UnityEngine;

public class car_trigger_animals : MonoBehaviour {
	public GameObject beast;//the beast gameobject that will be triggered(huntable animal)
	public bool special_check;
	public int points = 9;

	void Start () {
		// Without special_check the animal starts at once; otherwise it waits until the car
		// reaches waypoint index points.
		if(!special_check){//helper flag only for special level where car start from certain waypoint
			beast.SendMessage("triggered", transform);
			enabled = false;//disable the script
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(car_AI.current_waypoint == points){
			// Fires once, then the script disables itself.
			beast.SendMessage("triggered", transform);
			enabled = false;
		}
	}
}
