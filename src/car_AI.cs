using UnityEngine;

public class car_AI : MonoBehaviour {
	public float speed=0.2f;
	GameObject waypointContainer;
	Transform[] waypoints;
	/// <summary>
	/// Static because car_trigger_animals reads it; Start resets it since it survives scene
	/// reloads.
	/// </summary>
	public static int current_waypoint =0;
	int max_waypoints;
	bool flag_game_finish;
	public bool no_eligiable;

	void Start(){
		current_waypoint = 0;
		waypointContainer = GameObject.FindGameObjectWithTag("waypoint_container");
		GetWaypoints();
	}
	
	void Update(){
		//if game is paused car cannot move
		if(game_gui.is_paused)return;
		NavigateTowardsWaypoint();
	}
	
	//Get all the waypoints in waypoint_container object
	void GetWaypoints(){
		// The container's own transform is skipped, and its children are packed from index 0 in
		// hierarchy order. max_waypoints ends up as the child count.
		Transform[] potentialWaypoints = waypointContainer.GetComponentsInChildren<Transform>();    
		waypoints = waypointContainer.GetComponentsInChildren<Transform>();
		int count = 0;
		foreach (Transform potentialWaypoint in potentialWaypoints) {
			if(potentialWaypoint != waypointContainer.transform) {
				waypoints[count] = potentialWaypoint;
				count++;
				max_waypoints = count;
			}
		}
	}
	//Navigate the gameobject (containing script) towards the next waypoint specified by current_waypoint
	void NavigateTowardsWaypoint(){
		Vector3 endPos = waypoints[current_waypoint].position;
		// The waypoint is levelled to the car's height, so the 8-unit arrival radius is measured
		// on the ground plane only.
		Vector3 relativeWaypointPosition =transform.InverseTransformPoint( new Vector3(
														endPos.x,transform.position.y,
		                                                endPos.z) );
		if (relativeWaypointPosition.magnitude < 8.0f) {
			//if the car is close to the waypoint
			if( current_waypoint < max_waypoints){//if there are still more waypoint to go
				current_waypoint++;
			}else if(flag_game_finish == false){//if the car is at the final waypoint and the finished registered is not activated
				flag_game_finish = true;//activate the flag
				if(no_eligiable == false){
					GameObject game_object = GameObject.FindGameObjectWithTag("game_status");
					game_object.SendMessage("player_lost", false);
				}
			}
		}else{
			//if the waypoint is still far to go
			transform.position = Vector3.MoveTowards(
				transform.position,endPos,speed*2);
			Quaternion targetRotation =  Quaternion.LookRotation(endPos-transform.position);
			// Turn rate scales with frame time, capped at 1 so the lerp never overshoots.
			float str = Mathf.Min(Time.deltaTime*1f, 1);
			transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, str);

		}
	}
}
