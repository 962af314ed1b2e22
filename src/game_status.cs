using UnityEngine;
using System.Collections;

public class game_status : MonoBehaviour {
	//game status will be count using game_points and winning_points
	public static int game_points;
	public int winning_points;
	GameObject player;//player object
	bool game_end_flag;
	BlurEffect blur;//using the blur effect for pausing
	public Camera FPSCamera;

	void Awake(){
		// Static, so it is reset here or a reloaded level would keep the old score.
		game_points = 0;
	}

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		//finding blur effect camera object
		if(!FPSCamera){
			FPSCamera = player.GetComponentInChildren<Camera>();
		}
		if(FPSCamera != null){
			blur = FPSCamera.GetComponent<BlurEffect>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		//checking for the winning condition
		if(game_end_flag == false && game_points >= winning_points){
			game_end_flag = true;
			player_won();
		}
	}

	public void player_won(){
		StartCoroutine(celebrate());
	}

	public void player_lost(){
		if(blur != null){
			blur.enabled = true;
		}
		if(player == null){
			player = GameObject.FindGameObjectWithTag("Player");
		}
		player.SendMessage("game_finished",false);
	}

	IEnumerator celebrate(){
		// The win screen appears two seconds after the winning points are reached.
		yield return new WaitForSeconds(2);

		if(blur != null){
			blur.enabled = true;
		}
		player.SendMessage("game_finished",true);
	}

	public void make_blur(){
		if(blur != null){
			blur.enabled = true;
		}
	}
	public void remove_blur(){
		if(blur != null){
			blur.enabled = false;
		}
	}

}
