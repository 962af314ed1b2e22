using UnityEngine;

public class gun_controller : MonoBehaviour {

	public GameObject mk_11;
	public GameObject mk_24;
	public Texture mk_11_1;
	public Texture mk_11_2;
	public Texture mk_24_1;
	public Texture mk_24_2;
	// Use this for initialization
	void OnEnable () {
		// The tag lookup finds active objects only, so a model hidden by an earlier enable is kept.
		if(!mk_11) mk_11 = GameObject.FindGameObjectWithTag("mk11");
		if(!mk_24) mk_24 = GameObject.FindGameObjectWithTag("mk24");
		// Both models are hidden first. Guns 1 and 2 use mk_11 and guns 3 and 4 use mk_24, each
		// with its own texture; any other gun_no leaves both models hidden.
		mk_11.SetActive(false);
		mk_24.SetActive(false);
		switch(MainMenu.gun_no){
		case 1:
			mk_11.SetActive(true);
			// Reading .material gives this renderer its own material instance, so the texture
			// change does not affect shared materials.
			mk_11.GetComponent<Renderer>().material.mainTexture = mk_11_1;
			break;
		case 2:
			mk_11.SetActive(true);
			mk_11.GetComponent<Renderer>().material.mainTexture = mk_11_2;
			break;
		case 3:
			mk_24.SetActive(true);
			mk_24.GetComponent<Renderer>().material.mainTexture = mk_24_1;
			break;
		case 4:
			mk_24.SetActive(true);
			mk_24.GetComponent<Renderer>().material.mainTexture = mk_24_2;
			break;
		default:
			break;
		}
	}
}
