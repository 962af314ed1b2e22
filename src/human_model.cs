using UnityEngine;

public class human_model : MonoBehaviour {
	
	int current_animation;
	int counter;
	int counter_length;
	// Use this for initialization
	void Start () {
		// Animation clips are named "0" to "5"; 5 is the sitting loop.
		current_animation = 5;
		GetComponent<Animation>().CrossFade(current_animation.ToString(),0.01f);
	}
	
	// Update is called once per frame
	void Update () {
		if(!GetComponent<Animation>().IsPlaying(current_animation.ToString())){
			//if current animation is finished
			if(current_animation == 0)current_animation = 1;
			else{
				if(counter < counter_length){
					//doing sitting until counter run out
					counter++;
					current_animation = 5;
				}else{
					//counter run out
					current_animation = UnityEngine.Random.Range(0,5);
					//only play other animations some times
					if(current_animation == 1)current_animation = 0;
					counter = 0;
					// The model sits 1 or 2 more times before the next random clip.
					counter_length = UnityEngine.Random.Range(1,3);
				}
			}

			//go playing the chosen animation
			GetComponent<Animation>().CrossFade(current_animation.ToString(),0.01f);
		}
	}
}
