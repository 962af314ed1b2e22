using UnityEngine;
using System.Collections;

/// <summary>
/// Fires one round at what is under each tap. game_gui shows AmmoIn + Clip as the ammo icons and
/// charges 10 points for each bullet_shooted.
/// </summary>
public class Gun : MonoBehaviour {

	public static int AmmoIn;
	public static int Clip;
	public static int bullet_shooted;
	public int clip_size = 3;
	public int power = 1;
	public float reload_time = 1.5f;

	// Use this for initialization
	void Start () {
		// One round in the chamber and three in the clip: a level starts with 4 rounds.
		AmmoIn = 1;
		Clip = clip_size;
		bullet_shooted = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (!Input.GetMouseButtonDown (0) || game_gui.is_paused || game_gui.flag_reloading) {
			return;
		}
		AmmoIn = 0;
		bullet_shooted++;
		RaycastHit hit;
		if (Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit)) {
			wolf_dead animal = hit.collider.GetComponent<wolf_dead> ();
			rabbit_dead rabbit = hit.collider.GetComponent<rabbit_dead> ();
			TargetMSP target = hit.collider.GetComponent<TargetMSP> ();
			if (animal != null) animal.dead ();
			if (rabbit != null) rabbit.died ();
			if (target != null) target.Hit (power);
		}
		// The next round comes from the clip; the last round starts a reload.
		if (Clip > 0) {
			Clip--;
			AmmoIn = 1;
		} else {
			StartCoroutine (reload ());
		}
	}

	IEnumerator reload () {
		game_gui.flag_reloading = true;
		yield return new WaitForSeconds (reload_time);
		AmmoIn = 1;
		Clip = clip_size;
		game_gui.flag_reloading = false;
	}
}
