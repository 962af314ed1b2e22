using UnityEngine;

public class wheel_rotation : MonoBehaviour {
	private Vector3 rotating_vector = new Vector3(1,0,0);
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Turns 10 degrees per frame about local X, so spin speed follows frame rate.
		transform.Rotate(rotating_vector * 10);
	}
}
