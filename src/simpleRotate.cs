using UnityEngine;

public class simpleRotate : MonoBehaviour {

	
	// Update is called once per frame
	void Update () {
		// Scaled by frame time: 50 degrees per second about the up axis at any frame rate.
		transform.Rotate(Vector3.up * Time.deltaTime * 50f);
	}
}
