/*
 * Checks the rules behind play directly: storing and submitting scores, unlocking levels per mode,
 * the two lines that end a race and the mode-two time of each level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that play in the full game rests on.</summary>
public class RuleTests : Play
{
	[Fact]
	public void Only_a_first_positive_or_a_higher_score_is_stored_and_submitted_yet_the_prompt_always_shows()
	{
		Race();
		var game = Part<GameComplete>("GameComplete");
		// 0 is not stored, 20 is, 10 is below it and 30 beats it, which gives two submissions,
		// while show_fulladscounter counts all four calls.
		foreach (int score in new[] { 0, 20, 10, 30 })
		{
			GameComplete.Cur_Score = score;
			game.Submit_Score();
		}
		Assert.Equal(30, PlayerPrefs.GetInt("Old_Score"));
		Assert.Equal(new[] { "android: submitScoreOnGBoard(20, Best Score)", "android: submitScoreOnGBoard(30, Best Score)" },
			Android.Where(l => l.Contains("submitScore")));
		Assert.Equal(4, gamelogic_engine.show_fulladscounter);
	}

	[Fact]
	public void Completing_unlocks_the_next_level_of_that_mode_only_and_only_from_an_unlocked_level()
	{
		Race(1, 2);
		Run("touch DaTruck Bounds");
		Assert.Equal(new[] { 1, 0 }, new[] { MainMenu.LevelArray2[1], MainMenu.LevelArray1[1] });
		// Level 3 of mode 2 is still locked, so completing it unlocks nothing.
		MainMenu.gameLevel = 3;
		Part<GameComplete>("GameComplete").Level_Complete();
		Assert.Equal(0, MainMenu.LevelArray2[3]);
	}

	[Theory]
	[InlineData("Line")]
	[InlineData("Game_over_line")]
	public void The_line_and_the_game_over_line_end_the_race_too(string line)
	{
		Race();
		Run("touch DaTruck " + line, "wait 3.1");
		Assert.True(Placed("Explosion(Clone)"));
		Assert.True(Shown("UI Root/PromptComplete/Game_Over"));
		Assert.Equal(line == "Line", LevelComplete.is_live);
	}

	[Fact]
	public void Mode_two_time_follows_the_level_band()
	{
		var times = Enumerable.Range(1, 20).Select(level =>
		{
			// Each level starts from a fresh host with all of mode 2's levels unlocked.
			Host.Reset();
			Unlock("LevelArray2");
			Race(level, 2);
			return GameComplete.int_Time;
		}).ToArray();
		Assert.Equal(new[] { 30, 30, 35, 35, 40, 40, 40, 45, 45, 45, 40, 50, 50, 50, 60, 70, 90, 110, 120, 120 }, times);
	}
}
