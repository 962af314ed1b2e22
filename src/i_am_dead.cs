using UnityEngine;

public class i_am_dead : MonoBehaviour {

	public bool dead;

	// Use this for initialization
	void Start () {
	
		
	
	}
	
	// Update is called once per frame
	void Update () {

		// A rigidbody turning kinematic counts as death. After that, dead stays true.
		if (dead == false && GetComponent<Rigidbody> ().isKinematic)
			dead = true;

	}
}
