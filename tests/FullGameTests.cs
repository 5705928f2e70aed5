/*
 * Plays the full game from its splash scene through the menu into races and back, using Play's
 * typed commands, and checks scenes, shown objects, labels, sprites, recorded torque and audio,
 * stored prefs and the android calls in the log. Most tests enter through Race, which accepts the
 * privacy prompt, picks a mode and a level and lets two frames pass. Levels past the first need
 * Unlock beforehand. Timed steps are checked on both sides of their moment, as at 2.9 and 3.1
 * seconds after a crash.
 */
using System.IO;
using System.Linq;
using com.games.apps.main;
using UnityEngine;
using Xunit;

/// <summary>What a player does in the full game (CrashCourse/), one test each.</summary>
public class FullGameTests : Play
{
	[Fact]
	public void Consent_is_asked_on_a_first_start_and_remembered()
	{
		// A new random file keeps other runs' consent out; pointing the second start at the same
		// file lets the saved consent skip the prompt.
		string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Host.UsePrefs(file);
		Host.Start("Splash");
		Assert.True(Shown("PrivacyPolicy_Prompt"));
		Run("tap gamelogic_engine PrivacyAccepted", "frames 1");
		Assert.Equal("MainMenu", Scene);

		Host.Reset();
		Host.UsePrefs(file);
		Host.Start("Splash");
		Assert.False(Shown("PrivacyPolicy_Prompt"));
		Run("frames 1");
		Assert.Equal("MainMenu", Scene);
		File.Delete(file);
	}

	[Fact]
	public void Android_side_is_set_up_and_the_splash_hidden_a_second_after_start()
	{
		Host.Start("Splash");
		// The exact list at 0.9 seconds fixes the order of all nine setup calls and also shows
		// that hideSplashView has not come yet; it has come by 1.1.
		Run("wait 0.9");
		Assert.Equal(new[] { "android: hideAds(true)", "android: IntializeIntertital()", "android: setBuildForGplay(1)",
			"android: intailizeGPlusButton(0, 10, 20)", "android: intailizeGPlusText(#FEFBF6, Recommend us, 9)",
			"android: hideplusOneButton(true)", "android: set_AppId(1097)", "android: isLogin()",
			"android: onSignInButtonClicked()" }, Android);
		Run("wait 0.2");
		Assert.Contains("android: hideSplashView()", Log);
	}

	[Fact]
	public void Music_is_saved_on_the_first_run_and_a_button_sound_plays_once_only_with_music()
	{
		Host.Start("Splash");
		Run("frames 1");
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		var audio = Part<AudioSource>("gamelogic_engine");
		// Two frames after sound_on is raised there is one play, not two, so the request is not
		// repeated on each frame.
		gamelogic_engine.sound_on = true;
		Run("frames 2");
		Assert.Equal(1, audio.plays);

		Host.Reset();
		// Set after Reset and before Start, so the splash scene reads music as off and the same
		// request plays nothing.
		PlayerPrefs.SetInt("music", 0);
		Host.Start("Splash");
		Run("frames 1");
		gamelogic_engine.sound_on = true;
		Run("frames 2");
		Assert.Equal(0, Part<AudioSource>("gamelogic_engine").plays);
	}

	[Fact]
	public void Interval_is_asked_until_known_and_interstitials_alternate_at_the_interval()
	{
		MainPanelActivity.interval = 0;
		Race();
		Run("wait 2");
		// While the interval is 0 the game keeps asking for it: two seconds bring two getInterval
		// calls.
		Assert.Equal(2, Log.Count(l => l == "android: getInterval()"));
		MainPanelActivity.interval = 2;
		Run("wait 1", "tap GameComplete SetSubmitScore_Off", "frames 1");
		Assert.DoesNotContain(Android, l => l.StartsWith("android: loadInterstital"));
		// With the interval at 2, the first completion loads no interstitial; the next three load
		// two between them, their flag going false and then true.
		Run("tap GameComplete SetSubmitScore_Off", "frames 1", "tap GameComplete SetSubmitScore_Off", "tap GameComplete SetSubmitScore_Off", "frames 1");
		Assert.Equal(new[] { "android: loadInterstital(false)", "android: loadInterstital(true)" }, Android.Where(l => l.StartsWith("android: loadInterstital")));
	}

	[Fact]
	public void Back_in_the_menu_opens_the_exit_prompt_whose_buttons_work()
	{
		Host.Start("Splash");
		Run("tap gamelogic_engine PrivacyAccepted", "frames 2", "press Escape");
		// Escape in the menu dims the whole 800 by 480 screen at 0.2 alpha and shows one promo
		// image; 31 frames later the image has changed.
		Assert.Contains("draw txt_bg at 0,0 size 800x480 alpha 0.2", Host.Draws);
		Assert.Contains(Host.Draws, d => d.StartsWith("draw download_games"));
		Run("frames 31");
		Assert.Contains(Host.Draws, d => d.StartsWith("draw more_games"));
		// The two clicks open two store pages in this order; a click at 660,280 then closes the
		// prompt, leaving nothing drawn, and after a second Escape a click at 20,270 quits.
		Run("click 320 280", "frames 1", "click 300 380", "frames 1");
		Assert.Equal(new[] { "OpenURL: https://play.google.com/store/apps/details?id=com.example.adventure",
			"OpenURL: https://play.google.com/store/apps/developer?id=Example+Studio" }, Log.Where(l => l.StartsWith("OpenURL")));
		Run("click 660 280", "frames 2");
		Assert.Empty(Host.Draws);
		Run("press Escape", "click 20 270", "frames 1");
		Assert.True(Host.Exited);
	}

	[Fact]
	public void Menu_starts_an_unlocked_level_of_the_chosen_mode_and_not_a_locked_one()
	{
		Race(1, 2);
		Assert.Equal("CrashCourse1", Scene);
		Assert.True(Placed("Mode2/LEVELM_1(Clone)"));
		// No level has been completed in this run, so level 2 is still locked and tapping it
		// leaves the game in the menu.
		Run("tap GameComplete Main_Menu_sonu", "frames 2", "tap MainMenu Level 2", "frames 2");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void Throttle_and_brake_turn_both_wheels_the_pedals_swap_sprites_and_speed_shows_mph()
	{
		Race();
		var front = Part<Rigidbody2D>("FWheel");
		var rear = Part<Rigidbody2D>("RWheel");
		Run("hold W", "frames 1", "release W");
		// A throttle frame records -26 on each wheel and a brake frame +20, so after one frame of
		// each both read -6; the truck's own sound has started once.
		Assert.Equal(new[] { -26f, -26f }, new[] { front.torque, rear.torque });
		Run("hold S", "frames 1", "release S");
		Assert.Equal(new[] { -6f, -6f }, new[] { front.torque, rear.torque });
		Assert.Equal(1, Part<AudioSource>("DaTruck").plays);

		Run("tap GameComplete RaceOn Race");
		var race = Part<AudioSource>("Race");
		Assert.Equal("Accelerator_2", Part<UISprite>("Race").spriteName);
		Assert.True(race.isPlaying && race.loop);
		Run("tap GameComplete RaceOff Race", "tap GameComplete BrekOn Break");
		Assert.Equal("Accelerator1", Part<UISprite>("Race").spriteName);
		Assert.False(race.isPlaying);
		Assert.Equal("break2", Part<UISprite>("Break").spriteName);
		Assert.True(Part<AudioSource>("Break").loop);
		Run("tap GameComplete BrekOff Break");
		Assert.Equal("break1", Part<UISprite>("Break").spriteName);

		Run("speed DaTruck 10 0", "frames 1");
		Assert.Equal("40 MPH", Label("Speed"));
	}

	[Fact]
	public void Boost_drains_the_bar_and_adds_force_for_two_seconds_but_not_from_an_empty_bar()
	{
		Race();
		var car = Part<DeathCar>("DaTruck");
		var wheel = Part<Rigidbody2D>("FWheel");
		Run("hold D", "frames 1", "release D", "hold W");
		// One frame of D takes 0.02 from a full bar of 1; while the boost lasts, a throttle frame
		// records -32.5, 1.25 times the plain -26, and two seconds later the plain -26 is back.
		Assert.Equal(0.98f, car.fillValue, 3);
		float before = wheel.torque;
		Run("frames 1");
		Assert.Equal(-32.5f, wheel.torque - before, 3);
		Run("wait 2");
		before = wheel.torque;
		Run("frames 1");
		Assert.Equal(-26f, wheel.torque - before, 3);

		car.fillValue = 0;
		Run("hold D", "frames 1");
		before = wheel.torque;
		Run("frames 1");
		Assert.Equal(-26f, wheel.torque - before, 3);
	}

	[Fact]
	public void Pickups_bank_a_boost_add_money_and_remove_trash_with_their_sounds()
	{
		Race();
		var audio = Part<AudioSource>("DaTruck");
		Run("touch DaTruck Boost");
		// Each pickup plays its own one-shot clip, and the host keeps the last clip, so its name
		// shows which sound played last.
		Assert.Equal("sounds/Boost", audio.clip.name);
		Assert.True(Placed("BoostFx(Clone)"));
		Run("touch DaTruck Money");
		Assert.Equal("sounds/coin", audio.clip.name);
		Run("touch DaTruck Trash", "frames 1");
		Assert.Equal("sounds/contact", audio.clip.name);
		Assert.Equal(new[] { "1", "16", "1" }, new[] { Label("Boost"), Label("Score"), Label("Coins") });
		Assert.DoesNotContain(Host.Objects, o => o.tag == "Boost" || o.tag == "Money" || o.tag == "Trash");

		// With the bar empty, a boost pickup fills the bar to 1 rather than banking, so the banked
		// count stays at 1.
		Part<DeathCar>("DaTruck").fillValue = 0;
		Run("touch DaTruck Boost", "frames 1");
		Assert.Equal(1f, Part<DeathCar>("DaTruck").fillValue);
		Assert.Equal("1", Label("Boost"));
	}

	[Fact]
	public void A_banked_boost_goes_into_the_bar_by_the_B_key_or_the_Get_Boost_button()
	{
		Race();
		var car = Part<DeathCar>("DaTruck");
		// The bar starts full, so both pickups are banked, making 2; B spends one to refill the
		// half bar, and the Get Boost button spends the other.
		Run("touch DaTruck Boost", "touch DaTruck Boost");
		car.fillValue = 0.5f;
		Run("press B");
		Assert.Equal(1f, car.fillValue);
		Assert.Equal("1", Label("Boost"));
		car.fillValue = 0.5f;
		Run("tap GameComplete GetBoost", "frames 2");
		Assert.Equal(1f, car.fillValue);
		Assert.Equal("0", Label("Boost"));
	}

	[Fact]
	public void A_crash_explodes_and_three_seconds_later_submits_a_new_best_and_shows_game_over()
	{
		Race();
		// Money scores 16 before the ground crash, and the later Line touch adds no second
		// explosion; the best score is stored and submitted only after 3 seconds.
		Run("touch DaTruck Money", "touch DaTruck Ground", "touch DaTruck Line", "wait 2.9");
		Assert.Single(Host.Objects, o => o.name == "Explosion(Clone)");
		Assert.False(PlayerPrefs.HasKey("Old_Score"));
		Run("wait 0.2");
		Assert.Equal(16, PlayerPrefs.GetInt("Old_Score"));
		Assert.Contains("android: submitScoreOnGBoard(16, Best Score)", Log);
		Assert.True(Shown("UI Root/PromptComplete/Game_Over"));
		Assert.False(Shown("UI Root/PromptComplete/NextLevel"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(Shown("UI Root/Panel/Race") || Shown("UI Root/Panel/Break") || Shown("UI Root/PAnel_pouse/pouse_on") || Shown("UI Root/Panel/Boost_btn"));
	}

	[Fact]
	public void Reaching_the_bounds_unlocks_and_saves_the_next_level_and_shows_the_complete_prompt()
	{
		Race();
		Run("touch DaTruck Money", "touch DaTruck Bounds");
		// Finishing level 1 of mode 1 unlocks the entry at index 1, the next level, and saves the
		// whole array as comma-separated values.
		Assert.Equal(1, MainMenu.LevelArray1[1]);
		Assert.StartsWith("1,1,0,", PlayerPrefs.GetString("LevelArray1"));
		Assert.Contains("android: submitScoreOnGBoard(16, Best Score)", Log);
		Assert.True(Shown("UI Root/PromptComplete/Game_Complete"));
		Assert.True(Shown("UI Root/PromptComplete/NextLevel"));
	}

	[Fact]
	public void Next_level_carries_score_and_coins_replay_keeps_them_and_main_menu_goes_back()
	{
		Race();
		Run("touch DaTruck Money", "touch DaTruck Bounds", "tap GameComplete NextLevel", "frames 2");
		Assert.Equal(2, MainMenu.gameLevel);
		Assert.True(Placed("LevelPrefeb/LEVEL_2(Clone)"));
		Assert.Equal(new[] { "16", "1" }, new[] { Label("Score"), Label("Coins") });
		// A second Money on the next level raises 16 and 1 to 32 and 2, and Replay after the crash
		// keeps both and restarts time.
		Run("touch DaTruck Money", "touch DaTruck Ground", "wait 3", "tap GameComplete Replay", "frames 2");
		Assert.Equal(new[] { "32", "2" }, new[] { Label("Score"), Label("Coins") });
		Assert.Equal(1, Time.timeScale);
		Run("tap GameComplete Main_Menu_sonu", "frames 1");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void Pause_freezes_time_refuses_replay_and_P_shows_a_Reset_button_that_reloads()
	{
		Race();
		// While paused, the pedal tap is ignored, so the sprite stays Accelerator1, and re_play is
		// refused with a log line, so the scene has still loaded only once.
		Run("tap GameComplete OnPause", "tap GameComplete RaceOn Race", "tap GameComplete re_play", "frames 1");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("UI Root/PAnel_pouse/Pause_prompt"));
		Assert.False(Shown("UI Root/Panel/Replay"));
		Assert.Equal("Accelerator1", Part<UISprite>("Race").spriteName);
		Assert.Contains("Hello... M in Pause Mode", Log);
		Assert.Single(Log, "scene CrashCourse1");
		Run("tap GameComplete Pause_off", "press P");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("button \"Reset\" at 400,325 size 200x60 alpha 1", Host.Draws);
		Run("click 450 350", "frames 2");
		Assert.Equal(2, Log.Count(l => l == "scene CrashCourse1"));
		Assert.Equal(1, Time.timeScale);
		Run("tap GameComplete home", "frames 1");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void Back_in_the_race_opens_the_exit_prompt_where_no_resumes_and_yes_leaves()
	{
		Race();
		Run("press Escape");
		Assert.True(Shown("UI Root/Exit_prompt"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(Shown("UI Root/Panel/Get_Boost"));
		Run("tap GameComplete no");
		Assert.False(Shown("UI Root/Exit_prompt"));
		Assert.True(Shown("UI Root/Panel/Get_Boost"));
		Assert.Equal(1, Time.timeScale);
		Run("press Escape", "tap GameComplete yes", "frames 1");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void Mode_two_clock_empties_over_the_level_time_then_shows_game_over()
	{
		Race(1, 2);
		Assert.True(Shown("UI Root/Panel/Clock"));
		// Level 1 of mode 2 has 30 seconds, so after 16 the needle's fill is about 0.5; the
		// game-over prompt is still absent at 30.5 seconds and present at 32.5.
		Run("wait 16");
		Assert.Equal(0.5f, Part<UISprite>("UI Root/Panel/Clock/Niddle").fillAmount, 2);
		Run("wait 14.5");
		Assert.False(Shown("UI Root/PromptComplete"));
		Run("wait 2");
		Assert.True(Shown("UI Root/PromptComplete/Game_Over"));
	}

	[Fact]
	public void Skins_follow_the_level_band_and_mode_one_fits_truck_bodies()
	{
		Unlock("LevelArray2");
		Race(5, 2);
		string[] Skin() => new[] { "DaTruck", "DaTruck/DRIVER/Body", "DaTruck/DRIVER/Head" }.Select(p => Part<SpriteRenderer>(p).sprite.name).ToArray();
		Assert.Equal(new[] { "Carbody/CarBody_1", "Body/CrashBody_1", "Helmet/Helmet_1" }, Skin());
		Vector2 Anchor() => GameObject.Find("DaTruck").GetComponents<WheelJoint2D>()[1].anchor;
		Assert.Equal(0f, Anchor().x);
		Run("tap GameComplete Main_Menu_sonu", "frames 2", "tap MainMenu Mode1", "tap MainMenu Level 1", "frames 2");
		Assert.Equal(new[] { "Car/TruckBody-0", "Body/CrashBody_0", "Helmet/Helmet_0" }, Skin());
		Assert.Equal(new[] { -1.57f, -0.81f }, new[] { Anchor().x, Anchor().y });
	}

	[Fact]
	public void Camera_follows_three_ahead_and_two_above_until_near_the_game_over_line()
	{
		Race();
		Run("speed DaTruck 10 5", "wait 1");
		Assert.Equal(At("DaTruck").x + 3, At("Main Camera").x, 3);
		Assert.Equal(At("DaTruck").y + 2, At("Main Camera").y, 3);
		// By ten seconds the camera has stopped between 89 and 89.3 and no longer adds 2 above the
		// truck, following only its height.
		Run("wait 9");
		Assert.InRange(At("Main Camera").x, 89f, 89.3f);
		Assert.Equal(At("DaTruck").y, At("Main Camera").y, 3);
	}

	[Fact]
	public void Level_complete_banner_is_hidden_until_a_collision_with_the_bounds()
	{
		Race();
		Assert.False(Shown("UI Root/Level_Complete"));
		Run("hit DaTruck Bounds");
		Assert.True(Shown("UI Root/Level_Complete"));
	}
}
