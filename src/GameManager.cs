using UnityEngine;

/// <summary>
/// Plays the scene's music, muted while isMusicMute is set; MainMenu's music button sets it.
/// </summary>
public class GameManager : MonoBehaviour {

	public static bool isMusicMute;

	// Use this for initialization
	void Start () {
		// MainMenu saves "yes" when the music is muted.
		isMusicMute = PlayerPrefs.GetString ("Music") == "yes";
		GetComponent<AudioSource> ().Play ();
	}
	
	// Update is called once per frame
	void Update () {
		GetComponent<AudioSource> ().mute = isMusicMute;
	}
}
