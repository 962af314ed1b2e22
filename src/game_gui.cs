using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Draws the level HUD, pause menu and end screen, and on a win saves score, level unlocks and gun
/// unlocks.
/// </summary>
public class game_gui : MonoBehaviour {
	/// <summary>
	/// Static values outlive a scene reload, so Start resets is_paused and next_pressed for each
	/// level.
	/// </summary>
	public static bool is_paused = false;
	public GUISkin skin;
	public Rect game_status_banner;
	public static bool flag_reloading;

	bool game_end = false;
	bool won;
	GameObject player;
	Gun gun_object;
	FPSInputController fps_input_controller;
	FPSController fps_controller;
	game_status obj_for_blur;
	int points;
	bool win_animation = false;
	int dummy_points;
	float dummy_points_inc;
	int dummy_bears;
	float dummy_bears_inc;
	int dummy_wolves;
	float dummy_wolves_inc;
	int random_qoute;
	public static int ads_looper;
	public static bool next_pressed = false;

	private float native_width = 1280;
	private float native_height = 800;

	//pause button variables
	public GUIStyle pauseBtn;   
	public Rect pauseBtnR;
	bool showPause = false;

	public GUIStyle Resume;   
	public Rect ResumeR;
	
	public GUIStyle Restart;   
	public Rect RestartR;

	public GUIStyle Menu;   
	public Rect MenuR;

	public Texture2D pause_bg;   
	public Rect pause_bgR;

	//ammo icon
	public Texture2D bullet_filled;   
	public Texture2D bullet_empty;   
	public Rect[] bulletR;
	int total_bullets;

	//ending screen textures
	public Texture2D level_end_screen;   
	public Texture2D hunt_logo;
	public Rect hunt_logoR;
	public Texture2D level_propmt;
	public Rect level_propmtR;

	public Texture2D level_success_tex;
	public Texture2D level_fail_tex;

	public GUIStyle restart; 
	public Rect restartR;
	public GUIStyle home;
	public Rect homeR;
	public GUIStyle next;
	public Rect nextR;
	public Rect level_failedR;
	public Rect[] level_winR;
	string[] end_failed_text = new string[12];//this array contains several random qoutes associated with the failed
	public static int wolves_no;
	public static int bears_no;
	public int 	wolves;
	public int bears;

	//LOADING SCREEN
	public Texture2D loading_screen;  
	public Texture loadingTexture;   // loading indicator, replace this with your custom texture
	public float font_size = 150;     // size of loading text
	bool flag_loading_screen;
	float rotAngle;
	float size = 100;
	public Rect restart_winR;

	// song when game is won
	public AudioSource game_sound;
	public AudioClip end_game_sound;

	private float rotSpeed = 300;  // speed of loading indicator, degrees per second

	public Rect wolves_noR;
	public Rect bears_noR;

	// Use this for initialization
	void OnEnable(){
		// The banner is hidden during play, and an interstitial is requested only when none is
		// loaded yet.
		JalleraAndIOSWrapper.instance.hideBanner();
		if(!JalleraAndIOSWrapper.instance.isInterstitialLoaded()){
			JalleraAndIOSWrapper.instance.interstitialAdLoad();
		}
	}

	void Awake(){
		flag_reloading = false;
		player = GameObject.FindGameObjectWithTag ("Player");
		gun_object = GameObject.FindGameObjectWithTag ("gun").GetComponent<Gun> ();
		fps_input_controller = player.GetComponent<FPSInputController> ();
		fps_controller = player.GetComponent<FPSController> ();
		obj_for_blur = GameObject.FindGameObjectWithTag ("game_status").GetComponent<game_status> ();
		Screen.orientation = ScreenOrientation.LandscapeRight;
		// Copies the counts set in the inspector into the statics that the HUD shows; the HUD line
		// for an animal disappears once its count reaches 0.
		wolves_no = wolves;
		bears_no = bears;
	}

	void Start () {
		is_paused = false;
		next_pressed = false;
		//initializing variables
		end_failed_text[0] = "We always learn more from the losing\n\n than the winning.";
		end_failed_text[1] = "Target Escaped\n\nSatisfaction lies in the effort,\n\nnot in the attainment";
		end_failed_text[2] = "Target Escaped\n\nSatisfaction lies in the effort\n\nnot in the attainment.";
		end_failed_text[3] = "Target Escaped\n\npractice puts your brains\n\nin your muscles.";
		end_failed_text[4] = "Target Escaped\n\nThe difference between winning and\n\nlosing is always a mental one.";
		end_failed_text[5] = "Target Escaped\n\nYou are never a loser until you quit\n\ntrying...";
		end_failed_text[6] = "Target Escaped\n\nThe more You practice\n\nthe luckier You get. ";
		end_failed_text[7] = "Target Escaped\n\nYou didn't lose the game\n\nYou just ran out of time.";
		end_failed_text[8] = "Target Escaped\n\nWe always learn more from the losing\n\n than the winning.";
		end_failed_text[9] = "Target Escaped\n\nThe more you sweat in practice\n\nthe less you bleed in battle";
		end_failed_text[10] = "Target Escaped\n\nThe breakfast of champions is\n\nnot cereal it's the opposition.";
		end_failed_text[11] = "Hit down the bears\n\nbefor they hit the car";

		flag_loading_screen = false;
		// Range with int bounds excludes the top value, so this gives 1 to 10; index 11 is kept
		// for level 9.
		random_qoute = UnityEngine.Random.Range(1,11); //choose random qoute
		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		game_sound  = player.GetComponentInChildren<Camera> ().GetComponent<AudioSource>();
		if(GameObject.FindGameObjectWithTag("dummy_player") != null)Destroy(GameObject.FindGameObjectWithTag("dummy_player"));
	}
	
	// Update is called once per frame
	void Update () {
		// Clip plus loaded rounds, which the four ammo icons below compare against.
		total_bullets = Gun.AmmoIn + Gun.Clip;
		if(flag_loading_screen){//for rotation of the loading texture
			rotAngle += rotSpeed * Time.deltaTime;
		}
	}

	void OnGUI(){
		if(flag_loading_screen){
			// The loading screen is drawn in real screen pixels because the scaling matrix is only
			// set in the else branch.
			GUI.DrawTexture (new Rect( 0, 0, Screen.width, Screen.height), loading_screen);
			
			Vector2 pivot = new Vector2(Screen.width/2,Screen.height/2);
			GUIUtility.RotateAroundPivot(rotAngle % 360, pivot);
			
			GUI.DrawTexture( new Rect((Screen.width - size )/2, (Screen.height - size )/2, size, size), loadingTexture);
		}else{
			// Layout rects are authored for 1280x800 and scaled to the screen; for example,
			// 1920x1200 gives a ratio of 1.5 on both axes.
			float RatioX = Screen.width/ native_width;
			float RatioY = Screen.height/ native_height;
			GUI.matrix = Matrix4x4.TRS(new Vector3(0,0,0),Quaternion.identity,new Vector3(RatioX,RatioY,1));
			//if game is not end and pause screen is not on
			if(!showPause && !game_end){
				//draw the pause button
				if (GUI.Button(pauseBtnR,"",pauseBtn)){
					//pause button is pressed
					showPause = true;
					if(obj_for_blur != null)obj_for_blur.make_blur();
					is_paused = true;
					// A near-zero time scale halts gameplay; every way out of the pause menu sets
					// it back to 1 first.
					Time.timeScale = 0.0000001f;
					//show the interstitial ad
					JalleraAndIOSWrapper.instance.interstitialAdShow();
					StartCoroutine(loadInterstitial());
				} 
				//showing the bullets on top left corner if the game is not reloading
				if(!flag_reloading){
					// Slot 3 always shows filled, so four icons show 1 to 4 rounds; for example, a
					// total of 2 fills slots 3 and 2 and leaves slots 1 and 0 empty.
					GUI.DrawTexture(bulletR[3], bullet_filled);
					if(total_bullets > 1){
						GUI.DrawTexture(bulletR[2],bullet_filled);
					}else{
						GUI.DrawTexture(bulletR[2],bullet_empty);
					}

					if(total_bullets > 2)
						GUI.DrawTexture(bulletR[1],bullet_filled);
					else
						GUI.DrawTexture(bulletR[1],bullet_empty);

					if(total_bullets > 3)
						GUI.DrawTexture(bulletR[0],bullet_filled);
					else
						GUI.DrawTexture(bulletR[0],bullet_empty);


				}
				if(wolves_no > 0)GUI.Label(wolves_noR, "Wolves : " + wolves_no.ToString(), skin.customStyles[6]);
				if(bears_no > 0)GUI.Label(bears_noR, "Bears   : " + bears_no.ToString(), skin.customStyles[6]);

			}
			//if player pause the game
			if (showPause){
				GUI.DrawTexture(pause_bgR, pause_bg);
				
				if(GUI.Button(ResumeR,"",Resume)){
					//resume button is pressed
					Time.timeScale = 1.0f;
					is_paused = false;
					// Resume calls obj_for_blur with no null check, unlike the pause button above.
					obj_for_blur.remove_blur();
					showPause = false;
				} 
				if(GUI.Button(RestartR,"",Restart)){
					//restart button is pressed
					Time.timeScale = 1.0f;
					// Restart and Menu leave is_paused and showPause as they are; the next scene's
					// Start clears the statics.
					Application.LoadLevel(Application.loadedLevel);
				} 
				if(GUI.Button(MenuR,"",Menu)){
					//menu button is pressed
					Time.timeScale = 1.0f;
					Application.LoadLevel("main_menu");
				} 
			}
			//if the game is finished. either by winning or losing
			if(game_end){ 
				//showing the game end screen
				GUI.DrawTexture(new Rect(0, 0, native_width, native_height), level_end_screen);
				GUI.DrawTexture(hunt_logoR, hunt_logo);
				//if the player won the game
				if(won){ 
					//prompt for success
					GUI.DrawTexture(level_propmtR, level_success_tex);

					//showing the successful mission prompt
					GUI.Label(level_winR[0], dummy_points.ToString(), skin.customStyles[4]);
					GUI.Label(level_winR[1], dummy_wolves.ToString(), skin.customStyles[4]);
					GUI.Label(level_winR[2], dummy_bears.ToString(), skin.customStyles[4]);
					// The buttons appear only after the counters finish, so a win cannot be left
					// mid-animation.
					if(!win_animation){
						if(GUI.Button(restartR,"",restart)){
							Application.LoadLevel(Application.loadedLevel);
						}
						if(GUI.Button(homeR,"",home)){
							Application.LoadLevel("main_menu");
						}
						// No Next button on level 50 or later. next_pressed is static, so it is
						// still set after main_menu loads.
						if(MainMenu.level_no < 50 && GUI.Button(nextR,"",next)){
							next_pressed = true;
							Application.LoadLevel("main_menu");
						}
					}
					//SHOWING WIN ANIMATION
					//points animation
					else if(dummy_points != points){
						// Counters run one after another: points, then wolves, then bears. Points
						// step 0.5 per OnGUI call and animal counts step 0.05. The cast truncates,
						// so each shown value only moves once the float passes a whole number.
						dummy_points_inc = Mathf.MoveTowards(dummy_points_inc, points, 0.5f);
						dummy_points = (int)dummy_points_inc;
					}
					//wolves number procession
					else if(dummy_wolves != wolves){
						dummy_wolves_inc = Mathf.MoveTowards(dummy_wolves_inc, wolves, 0.05f);
						dummy_wolves = (int)dummy_wolves_inc;
					}
					//bears number procession
					else if(dummy_bears != bears){
						dummy_bears_inc = Mathf.MoveTowards(dummy_bears_inc, bears, 0.05f);
						dummy_bears = (int)dummy_bears_inc;
					}
					//winning animation finish
					else{
						win_animation = false;
					}
				}else{
					//player lost
					if(GUI.Button(restart_winR,"",restart)){
						Application.LoadLevel(Application.loadedLevel);
					}
					if(GUI.Button(homeR,"",home)){
						Application.LoadLevel("main_menu");
					}

					//prompt for failure
					GUI.DrawTexture(level_propmtR, level_fail_tex);
					// Level 9 always shows its own hint instead of a random quote.
					if(MainMenu.level_no == 9){
						//level 9 shows its own hint
						GUI.Label(level_failedR, end_failed_text[11], skin.customStyles[2]);	
					}else{
						GUI.Label(level_failedR, end_failed_text[random_qoute], skin.customStyles[2]);
					}
				}
			}
		}
	}

	//this function is called when the game is finish. Only refers to winning or losing
	public void game_finished(bool status_of_game){
		// Only the first call counts, so a late win or loss message cannot change the result.
		if(!game_end){ //if game is not finished
			won = status_of_game;
			game_end = true;

			//disabling scripts
			gun_object.enabled = false;
			fps_input_controller.enabled = false;
			fps_controller.enabled = false;

			//winning point calculation
			if(status_of_game){
				// Each animal is worth 25 and each shot costs 10, with a floor of 10. For example,
				// 2 wolves and 1 bear with 4 shots gives 75 - 40 = 35.
				points = wolves * 15 + bears * 15 + (wolves + bears) * 10;
				
				int bullet_points = Gun.bullet_shooted * 10;
				
				points -= bullet_points;
				if(points < 10)points = 10;
				//saving total score player get
				int total_score = PlayerPrefs.GetInt("total_points");
				total_score += points;
				PlayerPrefs.SetInt("total_points", total_score);
				
				//unlocking new level
				int cur_level = PlayerPrefs.GetInt("unlocked_levels");
				// The unlock moves forward only when this level is at or beyond the stored limit,
				// so replaying an old level unlocks nothing.
				if(MainMenu.level_no >= cur_level){//if the palyer unlock the current level now
					PlayerPrefs.SetInt("unlocked_levels", cur_level + 1);//update unlocked limite to the next level
					int new_level = cur_level + 1;
					// Reaching levels 16, 30 or 46 unlocks guns 2, 3 and 4 once each and selects
					// them.
					if(new_level == 16 && PlayerPrefs.GetInt("gun2_unlocked") == 0){
						PlayerPrefs.SetInt("gun2_unlocked", 1);
						MainMenu.gun_no = 2;
					}
					if(new_level == 30 && PlayerPrefs.GetInt("gun3_unlocked") == 0){
						PlayerPrefs.SetInt("gun3_unlocked", 1);
						MainMenu.gun_no = 3;
					}
					if(new_level == 46 && PlayerPrefs.GetInt("gun4_unlocked") == 0){
						PlayerPrefs.SetInt("gun4_unlocked", 1);
						MainMenu.gun_no = 4;
					}
				}
				
				//activating the winning animation on level ending 
				win_animation = true;
			}
			
			//play the end sound
			if(game_sound != null){
				game_sound.clip = end_game_sound;
				game_sound.Play();
			}
			//show interstitial ads
			show_ads();
		}
	}

	void show_ads(){
		JalleraAndIOSWrapper.instance.interstitialAdShow();
		StartCoroutine(loadInterstitial());
	}

	IEnumerator loadInterstitial(){
		yield return new WaitForSeconds(1);
		JalleraAndIOSWrapper.instance.interstitialAdLoad();
	}
}
