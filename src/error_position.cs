using UnityEngine;

public class error_position : MonoBehaviour {


	public GameObject obj_text;//the text object
	//Debug text
	public GUIText g1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		//print y axis of the object
		g1.text = transform.position.y.ToString();
	}
}
