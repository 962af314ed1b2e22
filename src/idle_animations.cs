/*
 * Plays idle1 once at howl_animation_speed, then crossfades to idle2 when it finishes and disables
 * itself, so the switch happens a single time.
 */
using UnityEngine;

public class idle_animations : MonoBehaviour {

	public float howl_animation_speed = 0.5f;
	public string idle1 = "howl";
	public string idle2 = "idleNormal";
	private int counter = 1;
	private string current_animation;

	// Use this for initialization
	void Start () {

		GetComponent<Animation> () [idle1].speed = howl_animation_speed;
		current_animation = idle1;
		GetComponent<Animation> ().CrossFade(current_animation, 0.01f);
	}
	
	// Update is called once per frame
	void Update () {
	
		// The stored clip name is checked, so idle1 ending triggers it.
		if (!GetComponent<Animation> ().IsPlaying (current_animation)) {
			current_animation = idle2;
			counter ++;
			GetComponent<Animation> ().CrossFade(current_animation, 0.01f);
			enabled = false;
		}

	}
}
