using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour {
	
	public static int gameLevel = 1;
	public static bool mode1 = true, mode2 = false;
	public static int[] LevelArray1, LevelArray2;
	public static bool isScoreBack;
	
	/// <summary>
	/// Level n is unlocked when slot n-1 holds 1; level 1 is always open. There are 21 slots
	/// because Level_Complete writes slot gameLevel after level 20.
	/// </summary>
	void Start()
	{
		LevelArray1 = PlayerPrefsX.GetIntArray("LevelArray1", 0, 21);
		LevelArray2 = PlayerPrefsX.GetIntArray("LevelArray2", 0, 21);
		LevelArray1[0] = 1;
		LevelArray2[0] = 1;
	}
	
	/// <summary>
	/// The back key opens the exit prompt that gamelogic_engine draws.
	/// </summary>
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			gamelogic_engine.is_show_prompt = true;
		}
	}
	
	void Mode1()
	{
		gamelogic_engine.sound_on = true;
		mode1 = true;
		mode2 = false;
	}
	
	void Mode2()
	{
		gamelogic_engine.sound_on = true;
		mode1 = false;
		mode2 = true;
	}
	
	/// <summary>
	/// Each level button is named by its number. Only an unlocked level of the chosen mode plays;
	/// the finish trigger is armed as NextLevel and Replay do.
	/// </summary>
	void Level(GameObject g)
	{
		gamelogic_engine.sound_on = true;
		int lvl = int.Parse(g.name);
		int[] levels = mode1 ? LevelArray1 : LevelArray2;
		if(levels[lvl - 1] != 1)
		{
			return;
		}
		gameLevel = lvl;
		LevelComplete.is_live = true;
		Application.LoadLevel("CrashCourse1");
	}
}
