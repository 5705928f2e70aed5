/*
 * Plays the basic game by typed commands and checks what its scripts leave: each wheel's recorded
 * torque, the static Nitro and Score, the labels, the host's draw lines and the log. Basic starts
 * the scene and runs one frame first, so the scripts are set up before any key is held.
 */
extern alias basic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>What a player does in the basic game (Basic/), one test each.</summary>
public class BasicGameTests : Play
{
	static void Basic()
	{
		Host.Start("Basic");
		Run("frames 1");
	}

	[Fact]
	public void W_and_S_turn_both_wheels_and_the_speed_text_shows_mph()
	{
		Basic();
		// One frame of W records -20 on each wheel, and one frame of S adds +20, bringing both
		// back to 0; a speed of 5 shows as 20, four times the speed.
		Run("hold W", "frames 1", "release W");
		Assert.Equal(new[] { -20f, -20f }, new[] { Part<Rigidbody2D>("FWheel").torque, Part<Rigidbody2D>("RWheel").torque });
		Run("hold S", "frames 1", "release S");
		Assert.Equal(new[] { 0f, 0f }, new[] { Part<Rigidbody2D>("FWheel").torque, Part<Rigidbody2D>("RWheel").torque });
		Run("speed Car 5 0", "frames 1");
		Assert.Equal("20 MPH", Part<GUIText>("Speed").text);
	}

	[Fact]
	public void Nitro_costs_two_a_step_adds_force_and_empties_until_a_pickup()
	{
		Basic();
		var wheel = Part<Rigidbody2D>("FWheel");
		// One frame of D costs 2 of 100 and makes the next throttle frame record -25 rather than
		// -20; sixty more frames would cost 120, yet Nitro stops at 0.
		Run("hold D", "frames 1", "release D", "hold W", "frames 1", "release W");
		Assert.Equal(98f, basic::DeathCar.Nitro);
		Assert.Equal(-25f, wheel.torque);
		Assert.Contains("draw NosTexture at 10,479 size 290x30 alpha 1", Host.Draws);
		Run("hold D", "frames 60", "release D");
		Assert.Equal(0f, basic::DeathCar.Nitro);
		Assert.Contains("draw NosTexture at 10,479 size 0x30 alpha 1", Host.Draws);
		Run("touch Car Boost", "frames 1");
		Assert.Contains("draw NosTexture at 10,479 size 150x30 alpha 1", Host.Draws);
	}

	[Fact]
	public void Pickups_add_nitro_with_its_effect_and_money_to_the_score_and_the_bounds_log()
	{
		Basic();
		basic::DeathCar.Nitro = 10;
		// 10 plus the pickup's 50 gives 60; a second pickup would reach 110 but stops at 100.
		Run("touch Car Boost", "touch Car Money", "touch Car Bounds", "frames 1");
		Assert.Equal(60f, basic::DeathCar.Nitro);
		Assert.True(Placed("BoostFx(Clone)"));
		Assert.Equal("16", Part<GUIText>("Score").text);
		Assert.Contains("level complete", Log);
		Run("touch Car Boost", "frames 1");
		Assert.Equal(100f, basic::DeathCar.Nitro);
	}

	[Fact]
	public void The_ground_explodes_the_car_and_three_seconds_later_it_is_back_at_its_start()
	{
		Basic();
		Run("speed Car 10 0", "wait 1", "speed Car 0 0", "touch Car Ground", "wait 2.9");
		Assert.True(Placed("Explosion(Clone)"));
		Assert.Equal(10f, At("Car").x, 1);
		Run("wait 0.2");
		Assert.Equal(0f, At("Car").x);
	}

	[Fact]
	public void The_car_hitting_an_obstacle_scores_its_points_truncated_and_removes_it()
	{
		Basic();
		// An obstacle hitting the ground scores nothing; only a hit by Car scores.
		Run("hit Obstacle Ground");
		Assert.Equal(0, basic::CarGameManager.Score);
		Run("hit Obstacle Car", "frames 1");
		Assert.Equal(10, basic::CarGameManager.Score);
		Assert.Equal(20f, Host.Objects.Single(o => o.name == "Explosion(Clone)").transform.position.x);
		Assert.False(Shown("Obstacle"));
	}

	[Fact]
	public void P_pauses_with_a_Reset_button_the_score_shows_and_the_camera_follows()
	{
		Basic();
		Run("speed Car 10 0", "touch Car Money", "frames 5");
		Assert.Equal("16", Part<GUIText>("Score").text);
		Assert.Equal(new[] { At("Car").x + 3, At("Car").y + 2 }, new[] { At("Main Camera").x, At("Main Camera").y });
		Run("press P");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("button \"Reset\" at 400,325 size 200x60 alpha 1", Host.Draws);
		// The click at 450,350 falls inside the Reset button's 400..600 by 325..385, so the scene
		// loads a second time with the score back at 0.
		Run("click 450 350", "frames 2");
		Assert.Equal(2, Log.Count(l => l == "scene Basic"));
		Assert.Equal("0", Part<GUIText>("Score").text);
		Assert.Equal(1, Time.timeScale);
	}
}
