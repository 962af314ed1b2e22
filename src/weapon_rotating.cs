using UnityEngine;

public class weapon_rotating : MonoBehaviour {
	//animation for winning weapon

	public float speed = 10.0F;
	private Vector3 rotating_vector = new Vector3(0,0,1);
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Turns speed degrees per frame about local Z, so spin speed follows frame rate.
		transform.Rotate(rotating_vector * speed);
	}

}
