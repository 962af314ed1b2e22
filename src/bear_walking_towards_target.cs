/*
 * Walks this object to where target_trans stood at Start, then loops the hit animation, asking the
 * car-tagged object to DoShake once per play, and reports player_lost to the game_status object
 * after the first hit ends. With wait set, a coroutine holds it still until the game is unpaused
 * and wait_timing / 2 seconds pass. Setting is_dead disables the component on its next Update.
 */
using UnityEngine;
using System.Collections;

public class bear_walking_towards_target : MonoBehaviour {
	
	
	public Transform target_trans;
	public bool wait; 
	public float speed = 0.04f;
	public float animation_speed = 1f;
	public float wait_timing = 4f;
	private bool walking_towards_target;
	private Vector3 target_pos;
	private string current_animtion;
	private bool attack;
	private bool attack_completed;
	private GameObject car;
	private bool flag_game_finish;
	public bool is_dead;
	private Transform prey_trans;
	private bool send_shake_message;

	// Use this for initialization
	void Start () {

		// The goal is cached here, so later moves of target_trans don't shift it, while LookAt
		// still faces the live transform.
		target_pos = target_trans.position;
		GetComponent<Animation>()["walk"].speed = animation_speed;

		if (wait) {
			StartCoroutine(unable_wait());
		}

		car = GameObject.FindGameObjectWithTag ("car");

	}

	// Update is called once per frame
	void Update () {

		if (wait || is_dead || game_gui.is_paused) {
			if (is_dead) {
				enabled = false;
			}
			return;
		}

		if(!GetComponent<Animation>().IsPlaying(current_animtion))
		{

			if(walking_towards_target)			
				GetComponent<Animation> ().CrossFade(current_animtion, 0.01f);		
			else if(attack && !attack_completed){						
					// The first time the hit clip ends, this flag triggers player_lost below.
					attack_completed = true;					
			}else if(attack_completed){				
				// After that, the hit clip replays each time it ends, rearming one car shake per
				// play.
				send_shake_message = true;
				GetComponent<Animation> ().CrossFade(current_animtion, 0.01f);		
			}
			
		} else {		
			if(GetComponent<Animation>().IsPlaying("hit")
			   && send_shake_message)
			{
				send_shake_message = false;
				if(car != null)
				car.SendMessage("DoShake");				
			}
		}

		// MoveTowards returns target_pos itself once within 0.06, which ends the walk.
		if (transform.position != target_pos) {
			walking_towards_target = true;
			current_animtion = "walk";
			transform.position = Vector3.MoveTowards(transform.position, target_pos, 0.06f);
			transform.LookAt(target_trans);
		}
		else {			
			if(!attack){
				walking_towards_target = false;
				attack = true;
				GetComponent<Animation> ().CrossFade("hit", 0.01f);
				current_animtion = "hit";
				send_shake_message = true;
			}
			
		}


		if (attack_completed && !flag_game_finish) {
			flag_game_finish = true;
			GameObject game_status = GameObject.FindGameObjectWithTag("game_status");		
			game_status.SendMessage ("player_lost", false);
		}


	}


	IEnumerator unable_wait()
	{
		if(wait)
		{
			yield return _sync();		
			yield return new WaitForSeconds(wait_timing / 2);
			wait = false;
		}
	}

	public void stop_all()
	{
		is_dead = true;
		StopCoroutine ("unable_wait");
	}

	public Coroutine _sync()
	{
		return StartCoroutine(PauseRoutine());
	}
	
	public IEnumerator PauseRoutine()
	{	
		// Polls each physics step while paused, then waits for the end of one more frame.
		while (game_gui.is_paused)
			yield return new WaitForFixedUpdate();
		
		yield return new WaitForEndOfFrame();
	}


}
