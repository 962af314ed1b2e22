using UnityEngine;

/// <summary>
/// Sits on the menu's main camera, which MainMenu sends "Click" on every button.
/// </summary>
public class click_sound : MonoBehaviour {

	void Click () {
		GetComponent<AudioSource> ().Play ();
	}
}
