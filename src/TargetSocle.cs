using UnityEngine;

public class TargetSocle : MonoBehaviour {

	public static GameObject target;
	private int hit;
	
	// Use this for initialization
	void Start ()
	{
		target = GameObject.FindWithTag("Player");
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.LookAt(target.transform);
		// Keeps only the yaw, so the target turns toward the player without tilting.
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
	}

}
