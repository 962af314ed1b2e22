/*
 * Runs the main menu as an immediate-mode GUI state machine: OnGUI draws whichever screen the
 * flags select (main buttons, info, weapon picker or scrolling level map) and flips those flags on
 * clicks, while Update handles touch scrolling, a pulsing size animation, the 3D backdrop swap and
 * the loading spinner. OnGUI only raises flag_plane_tex, and Update applies the backdrop change on
 * the next frame. Progress and settings live in PlayerPrefs (unlocked_levels, gunN_unlocked,
 * Music), and the chosen gun and level are kept in static fields for other scenes to read. Most
 * screen changes also show or request an interstitial through JalleraAndIOSWrapper.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour {
	bool level_selection = false;
	bool weapon_selection = false;
	GameObject PlayServices;
	public GameObject[] guns;
	/// <summary>
	/// Selected gun, used as an index into guns and gun_details; the picker keeps it within 1 to 4,
	/// and being static it keeps its value across scene loads.
	/// </summary>
	public static int gun_no = 1;
	public static int level_no = 0;
	/// <summary>
	/// Reference resolution: OnGUI scales all Rects from 1280x800 to the real screen, so every Rect
	/// field is in these units.
	/// </summary>
	private float native_width = 1280f;
	private float native_height = 800f;
	/// <summary>
	/// Current size of the pulsing current-level button; Update moves it between about min+2 and
	/// max-2 on each axis.
	/// </summary>
	float width = 122f;
	float height = 110f;
	float min_width = 112f;
	float max_width = 132f;
	float min_height = 100f;
	float max_height = 120f;
	bool flag_width = false;
	bool flag_height = false;
	/// <summary>
	/// Raised by OnGUI on screen changes and consumed by Update, which swaps the backdrop texture
	/// once and clears it.
	/// </summary>
	bool flag_plane_tex = false;
	int total_coins = 0;
	public float max_scroll_value = 4f;
	public Rect barRect = new Rect(0f, 220f, 1276f, 375f);
	public Rect insideViewRect = new Rect(0f, 220f, 1276f, 375f);
	public Rect viewRect = new Rect(600f, 400f, 200f, 200f);
	float scrolling = 0.0f;

	public GameObject guns_obj;
	public GameObject plane;
	public GameObject human_model;
	public Texture tex1;
	public Texture tex2;

	/// <summary>
	/// Static, so the level map's scroll offset survives leaving and re-entering the menu scene.
	/// </summary>
	static Vector2 scrolpos = Vector2.zero;

	bool ad_shown = false;

	public GUISkin skin;

	Touch touch;
	GUIStyle scroll_style;
	public Texture2D map;
	public Rect mapR;
	public Texture2D main_bg;
	public GUIStyle hunt;
	public Rect huntR;
	public GUIStyle level;
	public Rect levelR;
	public GUIStyle privacyPolicy;
	public Rect prvacy_policy;
	public GUIStyle option;
	public Rect optionR;
	public GUIStyle next;
	public Rect nextR;
	public GUIStyle prev;
	public Rect prevR;
	public GUIStyle back;
	public Rect level_buttonR;
	public static Rect backR = new Rect(1026, 23.220f, 228, 60);
	public Texture2D winter_hunt_logo;
	public Rect winter_hunt_logoR;
	public GUIStyle weapons_button;
	public Rect weapons_buttonR;

	public GUIStyle share;
	public Rect shareR;

	public GUIStyle leaderboard;
	public Rect leaderboardR;

	public GUIStyle ach;
	public Rect achR;

	public Rect[] level_texturesR;
	public Rect[] level_textR;
	public GUIStyle level_done;
	public GUIStyle level_button_do;
	public GUIStyle level_ahead;


	public Texture2D loading_screen;
	public Texture2D[] gun_details;
	public Rect gun_detailsR;

	public Texture loadingTexture;
	float size = 100.0f;
	float rotAngle = 0f;
	float rotSpeed = 300f;
	bool flag_loading_screen = false;

	public Texture2D weapons_tex;
	public Rect weapons_texR;
	public Rect weapons_backR;

	public string[] unlock_gun_text;
	public Rect unlock_gun_textR;

	public GUIStyle exit;
	public Rect exitR;

	public GUIStyle info;
	public Rect infoR;

	public GUIStyle more_games;
	public Rect more_gamesR;

	public GUIStyle music;
	public Rect musicR = new Rect(0f, 0f, 100f, 100f);
	private bool isMusicMute;

	public Texture2D info_screen;
	bool info_ = false;

	public Texture2D dialogue;
	public Rect dialogueR;

	public GUIStyle yes;
	public Rect yesR;

	public GUIStyle no;
	public Rect noR;

	public Texture2D bkg;

	bool is_dialogue = false;

	bool weaponSelectionAd;

	private void Awake()
	{
		weaponSelectionAd = false;
	}

	IEnumerator loadInterstitial(float wait)
	{
		yield return new WaitForSeconds (wait);
		// Requests the next interstitial after a delay, so the load is not started while the
		// current one is still being shown.
		JalleraAndIOSWrapper.instance.interstitialAdLoad ();
	}

	void Start()
	{
		deactive_all ();
		// GetInt returns 0 for a missing key, so a first run starts with level 1 unlocked.
		if(PlayerPrefs.GetInt("unlocked_levels") == 0)
		{
			PlayerPrefs.SetInt("unlocked_levels", 1);
		}
		if(!weapon_selection)
		{
			guns_obj.SetActive(false);
		}
		level_no = 0;

		flag_loading_screen = false;


		Screen.orientation = ScreenOrientation.Landscape;
		// Returning from a level through its next button opens the level map directly; the flag is
		// cleared so later visits show the main screen.
		if (game_gui.next_pressed)
		{
			level_selection = true;
			game_gui.next_pressed = false;
		}

		// "yes" means muted; the button's normal look is swapped for its active or focused state
		// to show the mute status.
		if (PlayerPrefs.GetString ("Music") == "yes") {
			isMusicMute = true;
			music.normal = music.active;
		} else {
			isMusicMute = false;
			music.normal = music.focused;
		}

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		{
			// Shows a loaded interstitial and queues the next load after 1 second; if none is
			// ready, it only starts loading one.
			if (JalleraAndIOSWrapper.instance.isInterstitialLoaded ()) {
				JalleraAndIOSWrapper.instance.interstitialAdShow ();
				StartCoroutine (loadInterstitial (1f));
			}
			else {
				JalleraAndIOSWrapper.instance.interstitialAdLoad();
			}
		}

		if(!JalleraAndIOSWrapper.instance.isRewardVideoLoaded())
		{
			JalleraAndIOSWrapper.instance.rewardedVideoLoad();
		}
	}

	void Update()
	{
		if(Input.touchCount > 0)
		{
			touch = Input.touches[0];
			if(touch.phase == TouchPhase.Moved)
			{
				// Dragging right moves the content left; each pixel of finger movement shifts the
				// scroll offset by 8 units.
				scrolpos.x += touch.deltaPosition.x * -8;
				if(level_selection)
				{
					// Keeps the back button pinned on screen as the map scrolls: its x follows the
					// scroll offset but never goes below 1026. For example, scrolpos.x of 200
					// gives x 1226, and -50 is clamped to 1026.
					scrolling = 1026 + scrolpos.x;
					if(scrolling >= 1026)
					{
						backR = new Rect(scrolling, 23.220f, 228, 60);
					}
					else
					{
						scrolling = 1026;
						backR = new Rect(scrolling, 23.220f, 228, 60);
					}
				}
			}
		}

		// Eases width 15% per frame toward min_width until it is within 2 units, then toward
		// max_width until within 2 of it. Starting at 122, the first step gives 120.5; the flag
		// below records which end was reached.
		if (!flag_width && width > (min_width + 2f))
			width = Mathf.Lerp (width, min_width, 0.15f);
		else
			width = Mathf.Lerp (width, max_width, 0.15f);

		if (width <= (min_width + 2f))
			flag_width = true;
		else if (width > (max_width - 2f) && flag_width)
			flag_width = false;

		if (!flag_height && height > (min_height + 2f))
			height = Mathf.Lerp (height, min_height, 0.15f);
		else
			height = Mathf.Lerp (height, max_height, 0.15f);

		if (height <= (min_height + 2f))
			flag_height = true;
		else if (height > (max_height - 2f) && flag_height)
			flag_height = false;

		if(flag_plane_tex)
		{
			flag_plane_tex = false;
			if(weapon_selection)
			{
				// Weapon screen shows tex2 without the human model; every other screen shows tex1
				// with the model.
				plane.GetComponent<Renderer>().material.mainTexture = tex2;
				this.human_model.SetActive(false);
			}
			else
			{
				plane.GetComponent<Renderer>().material.mainTexture = tex1;
				this.human_model.SetActive(true);
			}
		}

		if (flag_loading_screen)
			rotAngle += rotSpeed * Time.deltaTime;

		// Escape only clears is_dialogue, which unhides the main menu buttons.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(is_dialogue)
			{
				is_dialogue = false;
			}
		}
	}

	IEnumerator LoadReward(float wait)
	{
		yield return new WaitForSeconds(wait);
		JalleraAndIOSWrapper.instance.rewardedVideoLoad();
	}

	void OnGUI()
	{
		if (flag_loading_screen)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), loading_screen);
			Vector2 pivot = new Vector2(Screen.width / 2, Screen.height / 2 + 150);
			GUIUtility.RotateAroundPivot(rotAngle % 360, pivot);
			GUI.DrawTexture(new Rect((Screen.width - size) / 2f, (Screen.height - size) / 2f + 150f, size, size), loadingTexture);
		}
		else
		{
			// These locals hide the pulsing width and height fields; they are the scale factors
			// from native to screen size.
			float width = Screen.width / native_width;
			float height = Screen.height / native_height;
			GUI.matrix = Matrix4x4.TRS(new Vector3(0f, 0f, 0f), Quaternion.identity, new Vector3(width, height, 1f));

			// Main buttons appear only when no other screen or dialogue is open.
			if (!level_selection && !weapon_selection && !info_ && !is_dialogue)
			{
				GUI.DrawTexture (winter_hunt_logoR, winter_hunt_logo);
				if (GUI.Button (huntR, string.Empty, hunt))
				{
					Camera.main.SendMessage ("Click");
					flag_plane_tex = true;
					level_selection = true;
					if (JalleraAndIOSWrapper.instance.isInterstitialLoaded ()) {
						JalleraAndIOSWrapper.instance.interstitialAdShow ();
						StartCoroutine (loadInterstitial (1f));
					}
					else {
						JalleraAndIOSWrapper.instance.interstitialAdLoad();
					}
				}

				if(GUI.Button(weapons_buttonR, string.Empty, weapons_button))
				{
					Camera.main.SendMessage ("Click");
					flag_plane_tex = true;
					guns_obj.SetActive(true);
					weapon_selection = true;
					// Entering the weapon picker plays a rewarded video only if one is already
					// loaded; nothing is requested here.
					if (JalleraAndIOSWrapper.instance.isRewardVideoLoaded ()) {
						JalleraAndIOSWrapper.instance.rewardedVideoShow ();
					}
				}

				if (GUI.Button (levelR, string.Empty, level))
				{
					Camera.main.SendMessage ("Click");
					flag_plane_tex = true;
					level_selection = true;
					if (JalleraAndIOSWrapper.instance.isInterstitialLoaded ()) {
						JalleraAndIOSWrapper.instance.interstitialAdShow ();
						StartCoroutine (loadInterstitial (1f));
					}
					else {
						JalleraAndIOSWrapper.instance.interstitialAdLoad();
					}
				}

				if (GUI.Button(prvacy_policy, string.Empty, privacyPolicy))
				{
					Application.OpenURL("https://privacy.example/PrivacyPolicy.txt");
				}

				if (GUI.Button(more_gamesR, string.Empty, more_games))
				{
					Camera.main.SendMessage("Click");
					Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
				}

				if(GUI.Button(exitR, string.Empty, exit))
				{
					Camera.main.SendMessage("Click");
					showAdAndExit();
				}

				if(GUI.Button(musicR, string.Empty, music))
				{
					Camera.main.SendMessage("Click");
					// Toggles mute, saves it in PlayerPrefs and mirrors it into
					// GameManager.isMusicMute.
					if (!isMusicMute)
					{
						music.normal = music.active;
						isMusicMute = true;
						PlayerPrefs.SetString("Music", "yes");
						GameManager.isMusicMute = true;
					}
					else
					{
						music.normal = music.focused;
						isMusicMute = false;
						PlayerPrefs.SetString("Music", "no");
						GameManager.isMusicMute = false;
					}
				}
				if(GUI.Button(infoR, string.Empty, info))
				{
					Camera.main.SendMessage("Click");
					info_ = true;
				}
			}

			// Info screen covers the whole 1280x800 area and reuses the weapon screen's back
			// button rect.
			if(info_)
			{
				GUI.DrawTexture(new Rect(0f,0f,native_width,native_height), info_screen);

				if(GUI.Button(weapons_backR, string.Empty, back))
				{
					Camera.main.SendMessage ("Click");
					info_ = false;
				}
			}

			if(weapon_selection)
			{
				GUI.DrawTexture(weapons_texR, weapons_tex);

				if(GUI.Button(weapons_backR, string.Empty, back))
				{
					Camera.main.SendMessage ("Click");
					int gun2_unlocked = PlayerPrefs.GetInt("gun2_unlocked");
					int gun3_unlocked = PlayerPrefs.GetInt("gun3_unlocked");
					int gun4_unlocked = PlayerPrefs.GetInt("gun4_unlocked");
					// If the selected gun is locked, falls back to the highest lower gun that is
					// unlocked, with gun 1 used without any check. Example: gun 4 with gun4 and
					// gun3 locked but gun2 unlocked gives gun 2.
					if(gun_no == 2 && gun2_unlocked == 0)
					{
						gun_no = 1; 
					}
					else if(gun_no == 3 && gun3_unlocked == 0)
					{
						if(gun2_unlocked == 1)
						{
							gun_no = 2;
						}
						else
						{
							gun_no = 1;
						}
					}
					else if(gun_no == 4 && gun4_unlocked == 0)
					{
						if(gun3_unlocked == 1)
						{
							gun_no = 3;
						}
						else if(gun2_unlocked == 1)
						{
							gun_no = 2;
						}
						else
						{
							gun_no = 1;
						}
					}
					// Leaving the picker hides the gun models and has Update restore the default
					// backdrop.
					flag_plane_tex = true;
					guns_obj.SetActive(false);
					weapon_selection = false;
					if (JalleraAndIOSWrapper.instance.isInterstitialLoaded ()) {
						JalleraAndIOSWrapper.instance.interstitialAdShow ();
						StartCoroutine (loadInterstitial (1f));
					}
					else {
						JalleraAndIOSWrapper.instance.interstitialAdLoad();
					}
				}

				if(GUI.Button(huntR, string.Empty, hunt))
				{
					int gun2_unlocked = PlayerPrefs.GetInt("gun2_unlocked");
					int gun3_unlocked = PlayerPrefs.GetInt("gun3_unlocked");
					int gun4_unlocked = PlayerPrefs.GetInt("gun4_unlocked");
					// Same locked-gun fallback as the back button, applied before going to the
					// level map.
					if(gun_no == 2 && gun2_unlocked == 0)
					{
						gun_no = 1; 
					}
					else if(gun_no == 3 && gun3_unlocked == 0)
					{
						if(gun2_unlocked == 1)
						{
							gun_no = 2;
						}
						else
						{
							gun_no = 1;
						}
					}
					else if(gun_no == 4 && gun4_unlocked == 0)
					{
						if(gun3_unlocked == 1)
						{
							gun_no = 3;
						}
						else if(gun2_unlocked == 1)
						{
							gun_no = 2;
						}
						else
						{
							gun_no = 1;
						}
					}
					Camera.main.SendMessage ("Click");
					guns_obj.SetActive(false);
					weapon_selection = false;
					level_selection = true;
					if (JalleraAndIOSWrapper.instance.isInterstitialLoaded ()) {
						JalleraAndIOSWrapper.instance.interstitialAdShow ();
						StartCoroutine (loadInterstitial (1f));
					}
					else {
						JalleraAndIOSWrapper.instance.interstitialAdLoad();
					}
				}

				if(GUI.Button(nextR, string.Empty, next))
				{
					Camera.main.SendMessage ("Click");
					guns[gun_no].SetActive (false);
					// Cycles through 1 to 4: 4 + 1 = 5, 5 % 5 = 0, then 0 becomes 1. guns
					// therefore needs at least 5 entries.
					gun_no += 1;
					gun_no %= 5;
					if (gun_no == 0)
						gun_no = 1;
					guns[gun_no].SetActive (true);
				}

				if(GUI.Button(prevR, string.Empty, prev))
				{
					Camera.main.SendMessage ("Click");
					guns[gun_no].SetActive (false);
					// Wraps from gun 1 back to gun 4.
					if(gun_no > 1)
					{
						gun_no -= 1;
					}
					else
					{
						gun_no = 4;
					}
					guns[gun_no].SetActive (true);
				}
				// Both arrays are indexed by gun_no, so each needs an entry at every index from 1
				// to 4.
				GUI.Label(unlock_gun_textR, unlock_gun_text[gun_no], skin.customStyles[5]);
				GUI.DrawTexture(gun_detailsR, gun_details[gun_no]);
			}
			if (level_selection)
			{
				// Map and level buttons are laid out in scroll-view coordinates, so they move with
				// scrolpos.
				scrolpos = GUI.BeginScrollView(viewRect, scrolpos, insideViewRect);
				GUI.DrawTexture(mapR, map);
				if(GUI.Button(backR, string.Empty, back))
				{
					Camera.main.SendMessage ("Click");
					flag_plane_tex = true;
					level_selection = false;
					if (JalleraAndIOSWrapper.instance.isInterstitialLoaded ()) {
						JalleraAndIOSWrapper.instance.interstitialAdShow ();
						StartCoroutine (loadInterstitial (1f));
					}
					else {
						JalleraAndIOSWrapper.instance.interstitialAdLoad();
					}
				}
				// Levels 1 to 50 are drawn, so level_texturesR and level_textR each need at least
				// 51 entries. Levels below unlocked_levels use the completed style, the one equal
				// to it pulses, and later ones use the locked style.
				int un_levels = PlayerPrefs.GetInt("unlocked_levels");
				int i = 1;
				for(; i <= 50; i++)
				{
					if(i < un_levels)
					{
						if(GUI.Button(level_texturesR[i], string.Empty, level_done))
						{
							Camera.main.SendMessage ("Click");
							GUI.Label(level_textR[i], i.ToString(), skin.customStyles[1]);
							level_no = i;
							StartCoroutine(load_level(i));
							// Switches OnGUI to the loading spinner while the scene loads.
							flag_loading_screen = true;
						}
					}
					else if(i == un_levels)
					{
						// Offsets keep the pulsing button centred at x + 44 and y + 39 of its slot
						// whatever its size: with width 122, x is slot.x - 88 + (132 - 61) =
						// slot.x - 17, and adding half of 122 gives slot.x + 44.
						if(GUI.Button(new Rect(level_texturesR[i].x - 88f + (max_width - width/2f), level_texturesR[i].y - 81 + (max_height - height/2f), width, height), string.Empty, level_button_do))
						{
							Camera.main.SendMessage ("Click");
							level_no = i;
							StartCoroutine(load_level(i));
							flag_loading_screen = true;
						}
					}
					else
					{
						if(GUI.Button(level_texturesR[i], string.Empty, level_ahead))
						{
						}
					}
					// Numbers are shown only on reached levels.
					if(i <= un_levels)
						GUI.Label(level_textR[i], i.ToString(), skin.customStyles[1]);
				}
				GUI.EndScrollView();
			}
		}
	}

	void deactive_all()
	{
		// Hides every gun model, then shows only the current gun_no, so the picker opens on the
		// gun chosen last.
		foreach(GameObject gun in guns)
			gun.SetActive(false);
		guns [gun_no].SetActive (true);
	}
	public IEnumerator load_level(int level_to_load)
	{
		// Scenes are looked up by name, with each level's scene named by its number as a string.
		AsyncOperation async = Application.LoadLevelAsync(level_to_load.ToString());
		yield return async;
	}

	private void OnApplicationPause(bool pauseStatus)
	{
	}

	private void showAdAndExit()
	{
		// Shows the interstitial without checking that one is loaded, then quits after 1 second so
		// the ad can appear first.
		JalleraAndIOSWrapper.instance.interstitialAdShow();
		StartCoroutine(WaitAdd(1f));
	}

	private IEnumerator WaitAdd(float wait)
	{
		yield return new WaitForSeconds(wait);
		Application.Quit();
	}

	void exit1()
	{
		Application.Quit();
	}
}
