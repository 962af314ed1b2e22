using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void Ads_load_a_second_after_start_and_show_on_menu_changes()
	{
		Game.Start("main_menu");
		Host.Frames(30);
		// No banner after 30 frames; by 70 one is logged. Hunt shows an interstitial, and 70
		// frames later a new one is loaded.
		Assert.DoesNotContain("banner loaded", Game.log.ToString());
		Host.Frames(40);
		Assert.Contains("Ad: banner loaded", Game.log.ToString());
		Host.Press("hunt");
		Assert.Contains("Ad: interstitial shown", Game.log.ToString());
		Host.Frames(70);
		Assert.True(JalleraAndIOSWrapper.instance.isInterstitialLoaded());
		Host.Press("back");
		// Opening the weapons screen shows a rewarded video.
		Host.Press("weapons_button");
		Assert.Contains("Ad: rewarded video shown", Game.log.ToString());
	}

	[Fact]
	public void Hunt_and_level_open_the_level_map_and_back_returns_home()
	{
		Game.Start("main_menu");
		Assert.True(Game.Shows("button hunt"));
		Host.Press("hunt");
		Assert.True(Game.Shows("texture map"));
		// The music on the Main Camera must be playing while the map is open.
		Assert.True(Game.Get<AudioSource>("Main Camera").isPlaying);
		Host.Press("back");
		Host.Frame();
		Assert.False(Game.Shows("texture map"));
		Host.Press("level");
		Host.Frame();
		Assert.True(Game.Shows("texture map"));
		// The level button opens the same map, without the home screen's hunt button.
		Assert.False(Game.Shows("button hunt"));
	}

	[Fact]
	public void Weapons_screen_shows_the_gun_and_a_locked_one_falls_back_on_back()
	{
		Game.Start("main_menu");
		Host.Press("weapons_button");
		Host.Frame();
		// The weapons screen swaps the plane's texture to tex2 and removes the human model.
		Assert.Equal("tex2", Game.Get<Renderer>("plane").material.mainTexture.name);
		Assert.DoesNotContain(Host.Objects, o => o.name == "human_model");
		Assert.True(Game.Shows("label Unlocked") && Game.Shows("texture gun_details1"));
		Host.Press("next");
		Host.Frame();
		// Gun 2 is still locked, so its label names the level that unlocks it, and only its own
		// model is shown.
		Assert.True(Game.Shows("label Unlocks at level 16") && Game.Shows("texture gun_details2"));
		Assert.Contains(Host.Objects, o => o.name == "gun2");
		Assert.DoesNotContain(Host.Objects, o => o.name == "gun1");
		Host.Press("back");
		Host.Frame();
		// Back on a locked gun falls back to gun 1 and restores tex1 and the human model.
		Assert.Equal(1, MainMenu.gun_no);
		Assert.Equal("tex1", Game.Get<Renderer>("plane").material.mainTexture.name);
		Assert.Contains(Host.Objects, o => o.name == "human_model");
	}

	[Fact]
	public void Guns_wrap_both_ways_and_back_or_hunt_keep_the_best_unlocked_gun_below()
	{
		Game.Start("main_menu", "gun2_unlocked=1", "gun3_unlocked=1");
		Host.Press("weapons_button");
		// With guns 2 and 3 unlocked, prev from gun 1 wraps to 4; back then keeps 3, the best
		// unlocked gun at or below 4.
		Host.Press("prev");
		Assert.Equal(4, MainMenu.gun_no);
		Host.Press("back");
		Assert.Equal(3, MainMenu.gun_no);
		Host.Press("weapons_button");
		// Starting from 3, next twice goes 4, then wraps to 1; prev twice returns to 3.
		Host.Press("next");
		Host.Press("next");
		Assert.Equal(1, MainMenu.gun_no);
		Host.Press("prev");
		Host.Press("prev");
		PlayerPrefs.SetInt("gun3_unlocked", 0);
		// Gun 3 is relocked first, so hunt falls back to gun 2 and opens the map, and the weapons
		// texture is gone a frame later.
		Host.Press("hunt");
		Assert.Equal(2, MainMenu.gun_no);
		Assert.True(Game.Shows("texture map"));
		Host.Frame();
		Assert.False(Game.Shows("texture weapons_tex"));
		Host.Press("back");
		Host.Frame();
		Assert.True(Game.Shows("button hunt"));
	}

	[Fact]
	public void Level_map_replays_finished_levels_plays_the_current_one_and_ignores_locked_ones()
	{
		Game.Start("main_menu", "unlocked_levels=3");
		Host.Press("level");
		// With three levels unlocked the map draws 2 done, 1 current and 47 ahead, fifty in all,
		// and numbers up to 3 only.
		Assert.Equal(2, Game.Count("button level_done"));
		Assert.Equal(1, Game.Count("button level_button_do"));
		Assert.Equal(47, Game.Count("button level_ahead"));
		Assert.True(Game.Shows("label 3") && !Game.Shows("label 4"));
		// A locked level does nothing: still the main menu three frames later.
		Host.Press("level_ahead");
		Host.Frames(3);
		Assert.Equal("main_menu", Host.scene);
		// The second done button replays level 2, through the loading screen, and sets level_no.
		Host.Press("level_done", 2);
		Host.Frame();
		Assert.True(Game.Shows("texture loading_screen"));
		Assert.Equal("2", Host.scene);
		Assert.Equal(2, MainMenu.level_no);
		Game.Start("main_menu", "unlocked_levels=3");
		Host.Press("level");
		Host.Press("level_button_do");
		Host.Frame();
		Assert.Equal("3", Host.scene);
	}

	[Fact]
	public void Dragging_scrolls_the_map_and_keeps_back_in_view()
	{
		Game.Start("main_menu");
		Host.Press("level");
		Host.Drag(-50);
		// Both drags are in the x direction; 100 units the other way moves the back button by 400.
		Assert.Equal(1426, MainMenu.backR.x);
		Host.Drag(100);
		Assert.Equal(1026, MainMenu.backR.x);
	}

	[Fact]
	public void Music_button_mutes_and_unmutes_and_is_remembered()
	{
		Game.Start("main_menu");
		Host.Press("music");
		Host.Frame();
		// The saved Music value "yes" means muted, and it survives a reload of the menu.
		Assert.Equal("yes", PlayerPrefs.GetString("Music"));
		Assert.True(Game.Get<AudioSource>("music").mute);
		Host.Load("main_menu");
		Host.Frames(2);
		Assert.True(Game.Get<AudioSource>("music").mute);
		Host.Press("music");
		Host.Frame();
		Assert.Equal("no", PlayerPrefs.GetString("Music"));
		Assert.False(Game.Get<AudioSource>("music").mute);
	}

	[Fact]
	public void Info_opens_and_closes_addresses_open_and_exit_quits_a_second_later()
	{
		Game.Start("main_menu");
		Host.Press("info");
		Host.Frame();
		Assert.True(Game.Shows("texture info_screen") && !Game.Shows("button hunt"));
		Host.Press("back");
		Host.Frame();
		Assert.True(Game.Shows("button hunt"));
		// Both buttons open their addresses, which the console log records.
		Host.Press("privacyPolicy");
		Host.Press("more_games");
		Assert.Contains("Opened https://privacy.example/PrivacyPolicy.txt", Game.log.ToString());
		Assert.Contains("Opened https://play.google.com/store/apps/developer?id=Sample+Studio", Game.log.ToString());
		Host.Press("exit");
		// Exit waits before quitting: not after 50 frames, but by 70.
		Host.Frames(50);
		Assert.False(Host.quit);
		Host.Frames(20);
		Assert.True(Host.quit);
	}

	[Fact]
	public void Human_model_plays_its_idle_clips_and_the_shown_guns_and_stand_turn()
	{
		Game.Start("main_menu");
		var model = Game.Get<Animation>("human_model");
		// The human model starts with clip "5", and 70 frames later plays another of its clips.
		Assert.True(model.IsPlaying("5"));
		Host.Frames(70);
		Assert.False(model.IsPlaying("5"));
		Assert.Contains(model.clips.Keys, model.IsPlaying);
		// The menu stand has turned around y, and on the weapons screen gun1 turns around z.
		Assert.NotEqual(0, Game.Find("menu_stand").transform.eulerAngles.y);
		Host.Press("weapons_button");
		Host.Frames(2);
		Assert.NotEqual(0, Game.Find("gun1").transform.eulerAngles.z);
	}
}
