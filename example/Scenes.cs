// The scenes that the game's scripts load, built from the real classes in the plainest form: "main_menu" (build
// index 0) and the levels "1" to "50" (build index = the number), whose animals follow one of three layouts.
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	static GameObject blood, blood_falldown;

	public static void Register()
	{
		Host.AddScene("main_menu", 0, MainMenuScene);
		for (int n = 1; n <= 50; n++)
		{
			int level = n;
			Host.AddScene(n.ToString(), n, () => Level(level));
		}
	}

	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, string tag = "Untagged")
	{
		var o = new GameObject(name) { tag = tag };
		o.transform.position = new Vector3(x, y, z);
		o.transform.parent = parent?.transform;
		return o;
	}

	// Adds a script whose null style, texture and skin fields get blank placeholders named after the field.
	static T Script<T>(GameObject o) where T : MonoBehaviour, new()
	{
		var script = o.AddComponent<T>();
		foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(script) == null))
			if (f.FieldType == typeof(GUIStyle))
				f.SetValue(script, new GUIStyle { name = f.Name });
			else if (typeof(Texture).IsAssignableFrom(f.FieldType))
				f.SetValue(script, new Texture2D { name = f.Name });
			else if (f.FieldType == typeof(GUISkin))
				f.SetValue(script, new GUISkin { customStyles = Enumerable.Range(0, 7).Select(i => new GUIStyle { name = "custom" + i }).ToArray() });
		return script;
	}

	static void Clips(GameObject o, params string[] names)
	{
		var animation = o.AddComponent<Animation>();
		foreach (var name in names) animation.clips[name] = new AnimationState();
	}

	static void Music()
	{
		var music = Make("music");
		music.AddComponent<AudioSource>();
		Script<GameManager>(music);
	}

	static void MainMenuScene()
	{
		var camera = Make("Main Camera", tag: "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		Script<click_sound>(camera);
		Music();
		Script<SplashAdsLoad>(Make("ads"));
		var menu = Script<MainMenu>(Make("menu"));
		menu.guns_obj = Make("guns");
		menu.guns = Enumerable.Range(0, 5).Select(i => Make("gun" + i, parent: menu.guns_obj)).ToArray();
		foreach (var gun in menu.guns) Script<weapon_rotating>(gun);
		menu.plane = Make("plane");
		menu.plane.AddComponent<Renderer>();
		menu.human_model = Make("human_model");
		Clips(menu.human_model, "0", "1", "2", "3", "4", "5");
		Script<human_model>(menu.human_model);
		menu.level_texturesR = new Rect[51];
		menu.level_textR = new Rect[51];
		menu.unlock_gun_text = new[] { "", "Unlocked", "Unlocks at level 16", "Unlocks at level 30", "Unlocks at level 46" };
		menu.gun_details = Enumerable.Range(0, 5).Select(i => new Texture2D { name = "gun_details" + i }).ToArray();
		Script<simpleRotate>(Make("menu_stand"));
	}

	static void Level(int n)
	{
		var player = Make("Player", tag: "Player");
		var gui = Script<game_gui>(player);
		Script<FPSInputController>(player);
		Script<FPSController>(player);
		gui.bulletR = new Rect[4];
		gui.level_winR = new Rect[3];
		gui.end_game_sound = new AudioClip { name = "end_game_sound" };
		var camera = Make("Camera", 0, 1.6f, 0, player, "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		camera.AddComponent<BlurEffect>().enabled = false;
		var gun = Make("gun", 0, 1.6f, 0, camera, "gun");
		Script<Gun>(gun);
		Script<gun_controller>(gun);
		Make("mk11", 0, 1.6f, 0, gun, "mk11").AddComponent<Renderer>();
		Make("mk24", 0, 1.6f, 0, gun, "mk24").AddComponent<Renderer>();
		var status = Script<game_status>(Make("game_status", tag: "game_status"));
		Music();
		// Prefabs stay inactive; only their copies show.
		blood = Make("blood");
		blood.SetActive(false);
		blood_falldown = Make("blood_falldown");
		blood_falldown.SetActive(false);
		if (n % 3 == 1) gui.wolves = Wolves();
		else if (n % 3 == 2) gui.wolves = Car();
		else gui.bears = Bears();
		status.winning_points = gui.wolves + gui.bears;
	}

	// A wolf or bear: the clips its scripts name, a body the gun hits, and wolf_dead with the wolf_walking_target
	// (not walking) that it turns off.
	static wolf_dead Creature(string name, float x, float z, Transform goal, bool bear = false)
	{
		var o = Make(name, x, 0, z);
		Clips(o, "walk", "run", "death", "dead", "howl", "idleNormal", "hit");
		o.AddComponent<Rigidbody>();
		o.AddComponent<SphereCollider>().radius = 1;
		var dead = Script<wolf_dead>(o);
		dead.obj1 = Script<wolf_walking_target>(o);
		dead.obj1.target_trans = goal;
		dead.is_bear = bear;
		dead.is_enemy = true;
		dead.blood_prefab = blood;
		dead.blood_falldown_prefab = blood_falldown;
		return dead;
	}

	// A wolf walks to the player (lost on arrival) past a rabbit that watches it once its run is over; a patrolling
	// wolf and a howling one run off when they see a dead one; a shooting target stands near the player.
	static int Wolves()
	{
		var goal = Make("wolf_goal", 0, 0, 6).transform;
		var walker = Creature("wolf", 0, 40, goal);
		walker.obj1.walking_towards_target = true;

		var rabbit = Make("rabbit", -2, 0, 6);
		Clips(rabbit, "run", "see", "death", "dead_body");
		rabbit.AddComponent<SphereCollider>();
		var running = Script<rabbit_running>(rabbit);
		running.stand_and_watch = true;
		running.intial_z = 26;
		running.con_i_z = 25.5f;
		running.final_z = 5;
		running.con_f_z = 6;
		var watch = Script<rabbit_run_from_beast>(rabbit);
		watch.beast = walker.gameObject;
		watch.see_animation = "see";
		watch.distance_to_run = 4;
		var rabbit_body = Script<rabbit_dead>(rabbit);
		rabbit_body.obj1 = running;
		rabbit_body.obj2 = watch;
		rabbit_body.blood_prefab = blood;
		rabbit_body.blood_falldown_prefab = blood_falldown;

		var patrol = Creature("patrol_wolf", -8, 28, goal);
		patrol.obj2 = Script<moving_between_points>(patrol.gameObject);
		patrol.obj2.pointb = Make("patrol_point", 8, 0, 28).transform;
		patrol.obj3 = Script<dead_see_AI>(patrol.gameObject);
		patrol.obj3.radar_system = true;
		patrol.obj4 = Script<wolf_escap>(patrol.gameObject);
		patrol.obj4.given_target = true;
		patrol.obj4.exact_target = Make("escape_point", 25, 0, 60).transform;
		patrol.obj4.obj1 = patrol.obj1;
		patrol.obj4.obj2 = patrol.obj2;

		var howler = Creature("howling_wolf", 12, 36, goal);
		howler.transform.LookAt(new Vector3(0, 0, 28));
		Script<idle_animations>(howler.gameObject);
		howler.obj3 = Script<dead_see_AI>(howler.gameObject);
		howler.obj4 = Script<wolf_escap>(howler.gameObject);
		howler.obj4.random_target = true;
		howler.obj4.target_array = new[] { Make("escape_left", -25, 0, 40).transform, Make("escape_right", 40, 0, 60).transform };
		howler.obj4.obj1 = howler.obj1;
		patrol.obj3.all_others = new[] { walker.gameObject, howler.gameObject };
		howler.obj3.all_others = new[] { walker.gameObject, patrol.gameObject };

		var target = Make("target", 4, 0, 7);
		Script<TargetSocle>(target);
		var board = Make("target_board", 4, 1, 7, target);
		board.AddComponent<SphereCollider>().radius = 0.7f;
		Script<TargetMSP>(board);
		return 3;
	}

	// A car drives its road (lost at the end) with one wolf set on it at once and one at its second waypoint.
	static int Car()
	{
		var car = Make("car", -24, 0, 30, tag: "car");
		Script<car_AI>(car).speed = 0.04f;
		var road = Make("waypoints", tag: "waypoint_container");
		Make("waypoint0", -15, 0, 30, road);
		Make("waypoint1", 0, 0, 30, road);
		Make("waypoint2", 20, 0, 30, road);
		Make("waypoint3", 30, 0, 45, road);
		Script<wheel_rotation>(Make("wheel_front", -24, 0, 31, car));
		Script<wheel_rotation>(Make("wheel_back", -24, 0, 29, car));
		Script<car_shake>(car);
		var height = Make("car_height");
		var shown = Script<error_position>(car);
		shown.obj_text = height;
		shown.g1 = height.AddComponent<GUIText>();

		var first = Creature("wolf", -25, 45, car.transform);
		var late = Creature("late_wolf", 15, 50, car.transform);
		Script<i_am_dead>(late.gameObject);
		Script<car_trigger_animals>(car).beast = first.gameObject;
		var trigger = Script<car_trigger_animals>(car);
		trigger.beast = late.gameObject;
		trigger.special_check = true;
		trigger.points = 2;
		return 2;
	}

	// One bear runs across (lost when across); one waits, walks to the parked car and hits it (lost after the hit).
	static int Bears()
	{
		var car = Make("car", 4, 0, 20, tag: "car");
		Script<car_shake>(car);
		var runner = Creature("bear", -6, 35, car.transform, true);
		runner.obj5 = Script<bear_run_randomly>(runner.gameObject);
		runner.obj5.target_transform = Make("bear_escape", 24, 0, 35).transform;
		runner.obj5.running_speed = 0.03f;
		var walker = Creature("car_bear", 18, 45, car.transform, true);
		walker.obj6 = Script<bear_walking_towards_target>(walker.gameObject);
		walker.obj6.target_trans = car.transform;
		walker.obj6.wait = true;
		return 2;
	}
}
