using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void Hud_shows_ammo_and_wolves_and_pause_stops_the_game_until_resume_restart_or_menu()
	{
		Game.Play(1);
		// One more frame so the screen record comes from a frame run after level_no was set.
		Host.Frame();
		Assert.Equal(4, Game.Count("texture bullet_filled"));
		Assert.True(Game.Shows("label Wolves : 3"));
		// Pressing happens inside OnGUI of that single frame; the ad line shows that the pause
		// also triggers an interstitial through the console log that Game.Start captured.
		Host.Press("pauseBtn");
		Assert.True(Game.Get<BlurEffect>("Camera").enabled);
		Assert.Contains("Ad: interstitial shown", Game.log.ToString());
		var wolf = Game.At("wolf");
		var rabbit = Game.At("rabbit");
		// Sixty paused frames must leave the wolf and the rabbit exactly where they were.
		Host.Frames(60);
		Assert.Equal(wolf, Game.At("wolf"));
		Assert.Equal(rabbit, Game.At("rabbit"));
		Host.Press("Resume");
		// The resume is pressed in one frame, and movement and the blur change are checked after
		// the next.
		Host.Frame();
		Assert.False(Game.Get<BlurEffect>("Camera").enabled);
		Assert.NotEqual(wolf, Game.At("wolf"));
		Host.Frames(60);
		Host.Press("pauseBtn");
		Host.Press("Restart");
		// Restart reloads the scene, and this frame runs the new scene's Awake and Start; the wolf
		// is back at its spawn, beyond z 39.9.
		Host.Frame();
		Assert.True(Game.At("wolf").z > 39.9f);
		Host.Press("pauseBtn");
		Host.Press("Menu");
		Assert.Equal("main_menu", Host.scene);
		// Leaving through the menu must put timeScale back to 1, or the next scene would start
		// paused.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Gun_fires_a_round_a_tap_reloads_after_four_and_counts_every_shot()
	{
		Game.Play(1);
		// Each tap is one frame at the same screen point; three of the four rounds are spent, so
		// one filled bullet is drawn.
		for (int i = 0; i < 3; i++) Host.Tap(640, 790);
		Host.Frame();
		Assert.Equal(1, Game.Count("texture bullet_filled"));
		Host.Tap(640, 790);
		// The fourth tap empties the magazine and starts the reload.
		Assert.True(game_gui.flag_reloading);
		Host.Tap(640, 790);
		// A tap during the reload is not a shot, so the count stays at 4 and no empty slots are
		// drawn in that frame.
		Assert.Equal(4, Gun.bullet_shooted);
		Assert.DoesNotContain("texture bullet_empty", Host.screen);
		Host.Frames(90);
		Assert.Equal(4, Game.Count("texture bullet_filled"));
		// After 90 frames the magazine is full again; a direct shot still counts as the fifth, and
		// the hit wolf's body turns kinematic.
		Program.Shoot("wolf");
		Assert.Equal(5, Gun.bullet_shooted);
		Assert.True(Game.Get<Rigidbody>("wolf").isKinematic);
	}

	[Fact]
	public void A_shot_wolf_dies_where_it_stood_stops_its_scripts_bleeds_and_counts_once_and_a_rabbit_dies_too()
	{
		Game.Play(1);
		Host.Frames(10);
		Program.Shoot("wolf");
		// The body's position is taken right after the shot and must not change while it dies.
		var body = Game.At("wolf");
		Host.Frames(30);
		Assert.Equal(body, Game.At("wolf"));
		Assert.False(Game.Get<wolf_walking_target>("wolf").enabled);
		Assert.True(Game.Get<Animation>("wolf").IsPlaying("death"));
		Assert.True(Game.Shows("label Wolves : 2"));
		Assert.Equal(1, game_status.game_points);
		// A hit leaves two "(Clone)" objects, as Object.Instantiate names its copies.
		Assert.Equal(2, Host.Objects.Count(o => o.name.EndsWith("(Clone)")));
		// A second call of dead must not count the wolf again: wolves_no and game_points stay as
		// after the shot.
		Game.Get<wolf_dead>("wolf").dead();
		Assert.Equal(2, game_gui.wolves_no);
		Assert.Equal(1, game_status.game_points);
		Program.Shoot("rabbit");
		// Both of the rabbit's running scripts stop at once, the death clip only from the next
		// frame, and its hit adds two more clones, making four.
		Assert.False(Game.Get<rabbit_running>("rabbit").enabled || Game.Get<rabbit_run_from_beast>("rabbit").enabled);
		Host.Frame();
		Assert.True(Game.Get<Animation>("rabbit").IsPlaying("death"));
		Assert.Equal(4, Host.Objects.Count(o => o.name.EndsWith("(Clone)")));
	}

	[Fact]
	public void A_wolf_dies_below_its_depth_when_it_checks_it_and_any_wolf_below_zero()
	{
		Game.Play(1);
		var patrol = Game.Get<wolf_dead>("patrol_wolf");
		// With check_dead on and a depth_level of 1, the patrol wolf standing below that depth
		// dies in the first frame.
		patrol.check_dead = true;
		patrol.depth_level = 1;
		// The howling wolf is put below zero without check_dead and still dies within five frames,
		// while the untouched wolf stays alive.
		Game.Find("howling_wolf").transform.position = new Vector3(12, -1, 36);
		Host.Frame();
		Assert.True(Game.Get<Rigidbody>("patrol_wolf").isKinematic);
		Host.Frames(5);
		Assert.True(Game.Get<Rigidbody>("howling_wolf").isKinematic);
		Assert.False(Game.Get<Rigidbody>("wolf").isKinematic);
	}

	[Fact]
	public void Shooting_every_wolf_wins_scores_unlocks_the_next_level_and_next_opens_the_level_map()
	{
		// Reaches level 1 the way a player does: hunt, then the current level's button, then two
		// frames for the scene switch.
		Game.Start("main_menu");
		Host.Press("hunt");
		Host.Press("level_button_do");
		Host.Frames(2);
		Assert.Equal("1", Host.scene);
		foreach (var wolf in new[] { "wolf", "patrol_wolf", "howling_wolf" })
		{
			Program.Shoot(wolf);
			Host.Frames(10);
		}
		// The success screen is not up within 70 frames of the last shot but is within 130.
		Host.Frames(60);
		Assert.False(Game.Shows("texture level_success_tex"));
		Host.Frames(60);
		Assert.True(Game.Shows("texture level_success_tex"));
		Assert.False(Game.Shows("button next"));
		// Points and labels come only after a further wait; 45 is three wolves at 25, less three
		// shots at 10: 75 - 30 = 45.
		Host.Frames(300);
		Assert.True(Game.Shows("label 45") && Game.Shows("label 3"));
		Assert.Equal(45, PlayerPrefs.GetInt("total_points"));
		Assert.Equal(2, PlayerPrefs.GetInt("unlocked_levels"));
		// Next returns to the main menu with the level map open, now showing level 2.
		Host.Press("next");
		Host.Frame();
		Assert.Equal("main_menu", Host.scene);
		Assert.True(Game.Shows("texture map") && Game.Shows("label 2"));
		Host.Load("1");
		// The ending is run again against a bare camera object, one with only its Transform and
		// Camera.
		Game.Get<game_status>("game_status").FPSCamera = new GameObject("plain_camera").AddComponent<Camera>();
		Host.Frame();
		// Setting game_points to 3 with no shot fired is enough to win after 130 frames.
		game_status.game_points = 3;
		Host.Frames(130);
		Assert.True(Game.Shows("texture level_success_tex"));
	}

	[Fact]
	public void Win_scores_25_an_animal_less_10_a_shot_at_least_10_and_unlocks_only_from_the_newest_level()
	{
		Game.Play(1, "unlocked_levels=1");
		// Two shots give 75 - 20 = 55; the win is made from the newest unlocked level, so
		// unlocked_levels rises from 1 to 2.
		Gun.bullet_shooted = 2;
		Game.Find("Player").SendMessage("game_finished", true);
		Assert.Equal(55, PlayerPrefs.GetInt("total_points"));
		Assert.Equal(2, PlayerPrefs.GetInt("unlocked_levels"));
		Game.Play(1, "unlocked_levels=5", "total_points=100");
		// Seven shots would give 75 - 70 = 5, which the floor of 10 raises: 100 + 10 = 110. Level
		// 1 is below the newest unlocked level 5, so nothing is unlocked.
		Gun.bullet_shooted = 7;
		Game.Find("Player").SendMessage("game_finished", true);
		Assert.Equal(110, PlayerPrefs.GetInt("total_points"));
		Assert.Equal(5, PlayerPrefs.GetInt("unlocked_levels"));
	}

	[Fact]
	public void Guns_unlock_and_are_chosen_on_reaching_levels_16_30_and_46()
	{
		// Winning level 15, 29 or 45 unlocks and selects guns 2, 3 and 4; winning level 16 unlocks
		// no gun, so gun_no stays at the 1 that Game.Start set.
		foreach (var (level, gun) in new[] { (15, 2), (29, 3), (45, 4), (16, 1) })
		{
			Game.Play(level, "unlocked_levels=" + level);
			Game.Find("Player").SendMessage("game_finished", true);
			Assert.Equal(gun, MainMenu.gun_no);
			Assert.Equal(gun == 1 ? 0 : 1, PlayerPrefs.GetInt("gun" + gun + "_unlocked"));
		}
	}

	[Fact]
	public void Waiting_loses_with_a_quote_and_restart_plays_again()
	{
		Game.Play(1);
		// The level is not lost after 500 idle frames but is by 700, showing the escape quote and
		// disabling the gun.
		Host.Frames(500);
		Assert.False(Game.Lost());
		Host.Frames(200);
		Assert.True(Game.Lost());
		Assert.Contains(Host.screen, s => s.StartsWith("label Target Escaped"));
		Assert.False(Game.Get<Gun>("gun").enabled);
		Host.Press("restart");
		// The camera is swapped after the restart press, and the next frame starts the new scene.
		Game.Get<game_status>("game_status").FPSCamera = new GameObject("plain_camera").AddComponent<Camera>();
		Host.Frame();
		Assert.False(Game.Lost());
		Assert.True(Game.At("wolf").z > 39.9f);
		// The timer restarts with the level: a further 700 frames lose it again.
		Host.Frames(700);
		Assert.True(Game.Lost());
	}

	[Fact]
	public void Only_the_first_end_counts_and_level_9_shows_its_own_hint()
	{
		Game.Play(9, "unlocked_levels=9");
		// A loss followed by a win: only the first end counts, so the level fails and
		// unlocked_levels stays at 9.
		Game.Find("Player").SendMessage("game_finished", false);
		Game.Find("Player").SendMessage("game_finished", true);
		Host.Frame();
		Assert.True(Game.Lost());
		Assert.True(Game.Shows("label Hit down the bears\n\nbefor they hit the car"));
		Assert.Equal(9, PlayerPrefs.GetInt("unlocked_levels"));
	}

	[Fact]
	public void Wolves_patrol_howl_then_idle_and_run_to_the_escape_point_nearest_their_heading_when_they_see_a_dead_one()
	{
		Game.Play(1);
		// After 60 frames the patrol wolf has passed x -7 and the howling wolf plays howl; 80
		// frames later it has gone to idleNormal.
		Host.Frames(60);
		Assert.True(Game.At("patrol_wolf").x > -7);
		Assert.True(Game.Get<Animation>("howling_wolf").IsPlaying("howl"));
		Host.Frames(80);
		Assert.True(Game.Get<Animation>("howling_wolf").IsPlaying("idleNormal"));
		// Once the dead wolf lies at (0, 30), the howling wolf must close more than 3 units on
		// escape_left within 60 frames, and the patrol stops walking between its points.
		Game.KillAt("wolf", 0, 30);
		var left = Vector3.Distance(Game.At("howling_wolf"), Game.At("escape_left"));
		Host.Frames(60);
		Assert.True(Vector3.Distance(Game.At("howling_wolf"), Game.At("escape_left")) < left - 3);
		Assert.False(Game.Get<moving_between_points>("patrol_wolf").enabled);
		Host.Press("pauseBtn");
		var patrol = Game.At("patrol_wolf");
		// While paused for 400 frames the fleeing wolves hold still and the level is not lost;
		// after resuming, 400 frames lose it.
		Host.Frames(400);
		Assert.Equal(patrol, Game.At("patrol_wolf"));
		Assert.False(Game.Lost());
		Host.Press("Resume");
		Host.Frames(400);
		Assert.True(Game.Lost());
	}

	[Fact]
	public void A_dead_one_is_seen_by_radar_within_its_distance_and_by_sight_only_in_front()
	{
		Game.Play(1);
		// A body at z 80 is out of reach, so the patrol keeps walking its points.
		Game.KillAt("wolf", 0, 80);
		Host.Frames(30);
		Assert.True(Game.Get<moving_between_points>("patrol_wolf").enabled);
		Assert.True(Game.Get<wolf_walking_target>("howling_wolf").enabled);
		Game.Play(1);
		// A body at (14, 40) is within the patrol wolf's radar distance, which stops its walk.
		Game.KillAt("wolf", 14, 40);
		Host.Frames(30);
		Assert.False(Game.Get<moving_between_points>("patrol_wolf").enabled);
		Assert.True(Game.Get<wolf_walking_target>("howling_wolf").enabled);
	}

	[Fact]
	public void Rabbit_runs_to_and_fro_then_bolts_from_its_beast_and_the_beast_chases_it()
	{
		Game.Play(1);
		// The rabbit is out beyond z 20 after 300 frames and back below z 15 after 650, with the
		// wolf not yet hunting it.
		Host.Frames(300);
		Assert.True(Game.At("rabbit").z > 20);
		Host.Frames(350);
		Assert.True(Game.At("rabbit").z < 15);
		Assert.False(Game.Get<wolf_walking_target>("wolf").catch_target);
		// By 950 frames the rabbit has stopped its to-and-fro run and the wolf has taken it as its
		// catch target; 60 frames later it has caught up within 1 unit.
		Host.Frames(300);
		Assert.False(Game.Get<rabbit_running>("rabbit").enabled);
		Assert.True(Game.Get<wolf_walking_target>("wolf").catch_target);
		Host.Frames(60);
		Assert.True(Game.At("rabbit").z > 8);
		Assert.True(Vector3.Distance(Game.At("wolf"), Game.At("rabbit")) < 1);
		Game.Play(1);
		Game.Get<wolf_walking_target>("wolf").enabled = false;
		// In the second run the wolf stands still at (0, 0, 6), on the rabbit's path, so the
		// rabbit bolts without being caught; the pause must freeze that flight too.
		Game.Find("wolf").transform.position = new Vector3(0, 0, 6);
		Host.Frames(900);
		Host.Press("pauseBtn");
		var rabbit = Game.At("rabbit");
		Host.Frames(60);
		Assert.Equal(rabbit, Game.At("rabbit"));
		Host.Press("Resume");
		Host.Frames(60);
		Assert.True(Game.At("rabbit").z > rabbit.z + 2);
	}

	[Fact]
	public void Bear_runs_across_and_escapes()
	{
		Game.Play(3);
		// With the car bear dead, the remaining bear crosses: not lost at 400 frames, lost by 800,
		// ending at an x of at least 21 either way.
		Game.Get<wolf_dead>("car_bear").dead();
		Host.Frames(400);
		Assert.False(Game.Lost());
		Host.Frames(400);
		Assert.True(Game.Lost());
		Assert.True(Mathf.Abs(Game.At("bear").x) >= 21);
	}

	[Fact]
	public void Bear_waits_walks_to_the_car_hits_and_shakes_it_and_the_level_is_lost_after_the_hit()
	{
		Game.Play(3);
		// Only the car bear is left; the loop counts frames until it stands exactly at the car's
		// starting point, stopping after 1000.
		Game.Get<wolf_dead>("bear").dead();
		var car = Game.At("car");
		int frames = 0;
		while (Game.At("car_bear") != car && frames++ < 1000) Host.Frame();
		Assert.InRange(frames, 300, 900);
		Host.Frames(3);
		Assert.True(Game.Get<Animation>("car_bear").IsPlaying("hit"));
		// Three frames after arriving it plays hit and the car is off its place; 20 frames later
		// the car is back within 0.001.
		Assert.NotEqual(car, Game.At("car"));
		Host.Frames(20);
		Assert.True(Vector3.Distance(car, Game.At("car")) < 0.001f);
		Assert.False(Game.Lost());
		// The loss comes after the hit, within 50 more frames.
		Host.Frames(50);
		Assert.True(Game.Lost());
	}

	[Fact]
	public void Car_drives_its_road_sets_wolves_on_it_and_is_lost_at_the_end_unless_not_eligible()
	{
		Game.Play(2);
		Assert.True(Game.Get<wolf_walking_target>("wolf").catch_target);
		Assert.False(Game.Get<wolf_walking_target>("late_wolf").catch_target);
		var wheel = Game.Find("wheel_front").transform.rotation;
		while (car_AI.current_waypoint < 2) Host.Frame();
		Host.Frame();
		Assert.True(Game.Get<wolf_walking_target>("late_wolf").catch_target);
		Assert.NotEqual(wheel, Game.Find("wheel_front").transform.rotation);
		// The height readout shows "0", and the front wheel has turned since the start.
		Assert.Equal("0", Game.Get<GUIText>("car_height").text);
		Game.Get<wolf_dead>("late_wolf").dead();
		Host.Frame();
		Assert.True(Game.Get<i_am_dead>("late_wolf").dead);
		Host.Frames(600);
		Assert.True(Game.Lost());
		Game.Play(2);
		// With no_eligiable set, the car reaches waypoint 4 within 900 frames and the level is not
		// lost.
		Game.Get<car_AI>("car").no_eligiable = true;
		Host.Frames(900);
		Assert.Equal(4, car_AI.current_waypoint);
		Assert.False(Game.Lost());
	}

	[Fact]
	public void Target_turns_to_the_player_folds_after_six_hits_and_stands_again_once_the_player_left()
	{
		Game.Play(1);
		Host.Frames(30);
		// After 30 frames the target has turned to face the Player, a yaw of 209.74 degrees within
		// 0.1.
		Assert.Equal(209.74f, Game.Find("target").transform.eulerAngles.y, 0.1f);
		var board = Game.Find("target_board").transform;
		for (int i = 0; i < 5; i++)
		{
			Program.Shoot("target_board");
			Host.Frames(100);
		}
		// Five hits, each followed by 100 frames, leave the board upright with a horizontal
		// forward; the sixth folds it so its forward points up.
		Assert.True(board.forward.y < 0.01f);
		Program.Shoot("target_board");
		Host.Frames(30);
		Assert.True(board.forward.y > 0.99f);
		var player = Game.Find("Player").transform;
		// The player steps away to z -20 for one frame and comes back; within 30 frames the board
		// stands again.
		player.position = new Vector3(0, 0, -20);
		Host.Frame();
		player.position = Vector3.zero;
		Host.Frames(30);
		Assert.True(board.forward.y < 0.01f);
	}

	[Fact]
	public void Level_gun_model_and_texture_follow_the_chosen_gun()
	{
		Game.Play(1);
		foreach (var (gun, model, texture) in new[] { (1, "mk11", "mk_11_1"), (2, "mk11", "mk_11_2"), (3, "mk24", "mk_24_1"), (4, "mk24", "mk_24_2") })
		{
			// Each gun reloads level 1: guns 1 and 2 use the mk11 model, 3 and 4 the mk24, each
			// with its own texture, and exactly one mk object may exist.
			MainMenu.gun_no = gun;
			Host.Load("1");
			Host.Frame();
			Assert.Equal(new[] { model }, Host.Objects.Select(o => o.name).Where(n => n.StartsWith("mk")));
			Assert.Equal(texture, Game.Get<Renderer>(model).material.mainTexture.name);
		}
	}
}
