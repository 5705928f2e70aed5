/*
 * Runs the race scene's on-screen controls and its end-of-race flow. Start finds the HUD objects
 * by hierarchy path, hides the prompts, picks the level's time limit and, in mode2, starts a
 * once-a-second countdown that drains the clock needle. The control handlers set the static
 * raceon, brekon and booston flags and then run the truck's DeathCar.FixedUpdate at once. Reaching
 * the level end or running out of time leads through Submit_Score or SetSubmitScore_Off to a
 * paused end prompt. The menu, replay and next-level handlers then restore Time.timeScale and load
 * a scene, while static fields carry score and state across the load.
 */
using UnityEngine;
using System.Collections;

public class GameComplete : MonoBehaviour {
	
	public GameObject Prompt_OverCondition;
	private GameObject Game_Complete, Game_Over;
	private GameObject nextlevel;
	private GameObject exit_prompt;
	private GameObject replay;
	private GameObject get_boost;
	private GameObject boost_butn;
	public static GameObject score_lbl, coins_lbl, boost_lbl, speed_lbl, juicebar, timer_lbl, l_timer;
	private GameObject pause_on, pause_off, pause_prompt;
	public GameObject Accelerometer, Break, PromptComplete_Reply, PromptComplete_MainMenu, Replay_Btn;
	int old_score;
	public static GameObject clock, niddle;
	public static int int_Time, int_CountTime;
	public static float float_Time, float_CountTime;
	private static int i = 1;
	public static bool off_pause = true;
	GameObject Panel_Score;
	private GameObject game_overtext;
	private GameObject game_completetext;
	public static GameObject Game_over_line;
	private AudioClip acc_audio, button_sound;
	/// <summary>
	/// Main-menu and replay button positions on the end prompt. The old pair comes from the scene
	/// layout and is used for the level-complete prompt; the new pair is fixed in Start and used
	/// for the game-over prompt, where NextLevel is hidden.
	/// </summary>
	private Vector3 mainmenu_oldpos, replay_oldpos, mainmenu_newpos, replay_newpos;
	public static int Cur_Score, cur_Coins;
	public static bool keep_score;
	private bool levelcomplete;
	/// <summary>
	/// These flags are static so other scripts such as DeathCar can read the control state without
	/// a reference. Each race or brake handler sets its own flag and clears the other three.
	/// </summary>
	public static bool raceon = false, raceoff, brekon = false, brekoff, booston = false, getboost = false, on_pause = false, jump_on = false, jump_off = false;
	/// <summary>
	/// Amount the needle's fill drops on each countdown tick, set by calculation().
	/// </summary>
	private float fillvalue;
	public static bool RE_PLAY;
	
	
	void Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		mainmenu_oldpos = PromptComplete_MainMenu.transform.localPosition;
		replay_oldpos = PromptComplete_Reply.transform.localPosition;
		mainmenu_newpos = new Vector3 (-77f,-31.69f,0f);
		replay_newpos = new Vector3(83f,-31.69f,0f);
		
		button_sound = Resources.Load("sounds/beep2", typeof(AudioClip)) as AudioClip;
		acc_audio = Resources.Load("sounds/accelerate", typeof(AudioClip)) as AudioClip;
		
		Game_over_line = GameObject.FindGameObjectWithTag("Game_over_line");
		game_overtext = GameObject.Find("UI Root/PromptComplete/Game_Over");
		game_completetext = GameObject.Find("UI Root/PromptComplete/Game_Complete");
		exit_prompt = GameObject.Find("UI Root/Exit_prompt");
		get_boost = GameObject.Find("UI Root/Panel/Get_Boost");
		boost_butn = GameObject.Find("UI Root/Panel/Boost_btn");
		
		replay = GameObject.Find("UI Root/Panel/Replay");
		
		Panel_Score = GameObject.Find("Panel - SubmitBoard");
		nextlevel =  GameObject.Find("UI Root/PromptComplete/NextLevel");
		
		score_lbl = GameObject.Find("UI Root/Panel/Score");
		coins_lbl = GameObject.Find("UI Root/Panel/Coins");
		boost_lbl = GameObject.Find("UI Root/Panel/Boost");
		speed_lbl = GameObject.Find("UI Root/Panel/Speed");
		juicebar = GameObject.Find("UI Root/Panel/Juicebar");
		
		pause_on = GameObject.Find("UI Root/PAnel_pouse/pouse_on");
		
		clock = GameObject.Find("UI Root/Panel/Clock");
		niddle = GameObject.Find("UI Root/Panel/Clock/Niddle");

		pause_prompt = GameObject.Find("UI Root/PAnel_pouse/Pause_prompt");
		
		NGUITools.SetActive(timer_lbl, false);
		NGUITools.SetActive(l_timer, false);
		NGUITools.SetActive(clock, false);
		NGUITools.SetActive(pause_prompt, false);
		NGUITools.SetActive(game_overtext, false);
		NGUITools.SetActive(game_completetext, false);
		NGUITools.SetActive(exit_prompt, false);
		NGUITools.SetActive(Prompt_OverCondition, false);
		NGUITools.SetActive(nextlevel, false);
		
		AssignTime();
		
		// Only mode2 runs the countdown. int_CountTime is copied here, but WaitForTime only
		// decrements float_CountTime.
		if(MainMenu.mode2)
		{
			NGUITools.SetActive(clock, true);
			int_CountTime = int_Time;
			float_CountTime = float_Time;
			StartCoroutine("WaitForTime");
		}
		
		// Stores the score and coins carried in the statics from the previous scene as soon as
		// this scene starts.
		PlayerPrefs.SetInt("Current_Score", Cur_Score);
		PlayerPrefs.SetInt("cur_Coins", cur_Coins);
		
		// Calls hideAds on the Android activity held in the Java class's static ctx field; the
		// using blocks release both Java references afterwards.
		using(var jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
		{
			using(var activity = jc.GetStatic<AndroidJavaObject>("ctx"))
			{
				activity.Call("hideAds", true);
			}
		} 
		
	}
	
	/// <summary>
	/// This is set every frame while the race scene is running. The back key opens the exit
	/// prompt, which yes() and no() close.
	/// </summary>
	void Update() 
	{
		MainMenu.isScoreBack = true;	
		// A timeScale of 0 freezes the race and the countdown while the exit prompt is shown.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			NGUITools.SetActive(exit_prompt, true);
			Time.timeScale = 0;
			butn_false();
		}
	}
	
	/// <summary>
	/// When the key is missing, PlayerPrefs.GetInt returns 0, so a first score of 0 falls to the
	/// else branch and only shows the prompt. For example, with 120 stored, a score of 150 is
	/// stored and submitted, while a score of 100 just shows the prompt. Every path ends in
	/// SetSubmitScore_Off.
	/// </summary>
	public void Submit_Score()
	{
		if(!PlayerPrefs.HasKey("Old_Score") && Cur_Score > 0)
		{
			
			PlayerPrefs.SetInt("Old_Score", Cur_Score);
			LeaderBoard(Cur_Score);
			SetSubmitScore_On();

		}
		else
		{
			old_score = PlayerPrefs.GetInt("Old_Score");
			if(Cur_Score > old_score)
			{
				
				PlayerPrefs.SetInt("Old_Score", Cur_Score);
				LeaderBoard(Cur_Score);
				SetSubmitScore_On();

			}
			else
			{
				SetSubmitScore_Off();
			}
		}
	}

	/// <summary>
	/// Sends the score to the activity's submitScoreOnGBoard under the fixed board name "Best
	/// Score".
	/// </summary>
	private void LeaderBoard(int score)
	{
		using(var jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
		{
			using(var activity = jc.GetStatic<AndroidJavaObject>("ctx"))
			{
				activity.Call("submitScoreOnGBoard", score, "Best Score");
			}
		}
	}

	/// <summary>
	/// Freezes time and then shows the same end prompt as SetSubmitScore_Off, with no separate view
	/// of its own.
	/// </summary>
	public void SetSubmitScore_On()
	{
		Time.timeScale = 0;
		SetSubmitScore_Off();
	}

	void AccNBreakFalse()
	{	
		Accelerometer.SetActive(false);
		Break.SetActive(false);
	}
	
	void AccNBreakTrue()
	{	
		Accelerometer.SetActive(true);
		Break.SetActive(true);
	}
	
	void PromptComplete_Newpos()
	{
		PromptComplete_MainMenu.transform.localPosition = mainmenu_newpos;
		PromptComplete_Reply.transform.localPosition = replay_newpos;
	}
	
	void PromptComplete_Oldpos()
	{
		PromptComplete_MainMenu.transform.localPosition = mainmenu_oldpos;
		PromptComplete_Reply.transform.localPosition = replay_oldpos;
	}
	
	public void SetSubmitScore_Off()
	{
		// The counter rises once per end prompt, whichever branch runs.
		gamelogic_engine.show_fulladscounter++;
			
		// Only Level_Complete sets levelcomplete, so a countdown timeout arrives here with it
		// false and gets the game-over layout.
		if(levelcomplete)
		{
			
			NGUITools.SetActive(Prompt_OverCondition, true);
			AccNBreakFalse();
			PromptComplete_Oldpos();
			NGUITools.SetActive(nextlevel,true);
			NGUITools.SetActive(game_overtext, false);
			NGUITools.SetActive(game_completetext, true);
			
			Time.timeScale = 0;
			butn_false();
			
			
		}
		else
		{
			
			NGUITools.SetActive(Prompt_OverCondition, true);
			AccNBreakFalse();
			NGUITools.SetActive(nextlevel,false);
			// NextLevel is hidden in this branch, so the other two buttons move to the fixed
			// positions set in Start.
			PromptComplete_Newpos();
			NGUITools.SetActive(game_overtext, true);
			NGUITools.SetActive(game_completetext, false);
			
			Time.timeScale = 0;
			butn_false();


		}
		
	}
	
	
	/// <summary>
	/// Resets the sleep timeout and timeScale because Start kept the screen awake and the end
	/// prompt left time frozen.
	/// </summary>
	public void Main_Menu_sonu()
	{
		gamelogic_engine.sound_on = true;
		AccNBreakTrue();
		Application.LoadLevel("MainMenu");
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		Time.timeScale = 1;
		
	}
	
	/// <summary>
	/// gameLevel is raised before the scene reload, so AssignTime in the new scene's Start picks
	/// the next level's time limit.
	/// </summary>
	void NextLevel()
	{
		gamelogic_engine.sound_on = true;
		keep_score = true;
		PlayerPrefs.SetInt("Current_Score", Cur_Score);
		PlayerPrefs.SetInt("cur_Coins", cur_Coins);

		AccNBreakTrue();
		raceon = false;
		brekon = false;
		NGUITools.SetActive(Prompt_OverCondition, false);
		
		
		MainMenu.gameLevel++;
		
		
		// Re-arms the finish trigger in LevelComplete; the static value survives the scene load.
		LevelComplete.is_live = true;

		Application.LoadLevel("CrashCourse1");
		btn_true();
		
	}
	
	
	/// <summary>
	/// Level numbers are 1-based, so index gameLevel-1 is the current level and index gameLevel is
	/// the next. For example, finishing level 3 sets index 3 only if index 2 already holds 1, and
	/// then saves the whole array.
	/// </summary>
	public void Level_Complete()
	{
		levelcomplete = true;
		if (MainMenu.mode1)
		{
			if (MainMenu.LevelArray1[MainMenu.gameLevel - 1] == 1)
			{
				MainMenu.LevelArray1[MainMenu.gameLevel] = 1;
				PlayerPrefsX.SetIntArray("LevelArray1", MainMenu.LevelArray1);
			} 
		} else {
			if (MainMenu.LevelArray2 [MainMenu.gameLevel - 1] == 1) {
				MainMenu.LevelArray2 [MainMenu.gameLevel] = 1;
				PlayerPrefsX.SetIntArray ("LevelArray2", MainMenu.LevelArray2);
			}
		}

		Time.timeScale = 0;
		Submit_Score();
	}
	

	void Replay()
	{
		gamelogic_engine.sound_on = true;
		keep_score = true;

		AccNBreakTrue();
		raceon = false;
		brekon = false;
		NGUITools.SetActive(Prompt_OverCondition, false);
		
		LevelComplete.is_live = true;

		Application.LoadLevel("CrashCourse1");
	}
	
	/// <summary>
	/// Resets timeScale, which the end prompt leaves at 0. For example, mode1 level 5 loads
	/// "LevelPrefeb/LEVEL_5"; levels above 20 instantiate nothing.
	/// </summary>
	public static void Load_Level_Prefebs()
	{
		Time.timeScale = 1;

		if (MainMenu.mode1) {
			if (MainMenu.gameLevel <= 20) {
				Instantiate (Resources.Load ("LevelPrefeb/LEVEL_" + MainMenu.gameLevel));
			}
		} else {
			if (MainMenu.gameLevel <= 20) {
				Instantiate (Resources.Load ("Mode2/LEVELM_" + MainMenu.gameLevel));
			}
		}
		
	}
	
	void RaceOn(GameObject g)
	{
		// Presses during a pause are ignored because OnPause clears off_pause. The sound plays
		// only when music is 1.
		if(off_pause)
		{
			GameObject.Find("Race").GetComponent<UISprite>().spriteName = "Accelerator_2";
			if (gamelogic_engine.music == 1){
				g.audio.Play();
				g.audio.loop = true;
			}
			
			raceon = true;
			raceoff = false;
			brekon = false;
			brekoff = false;
			// Runs the truck's DeathCar.FixedUpdate right after the flags change, rather than
			// waiting for the next physics step.
			GameObject.Find("DaTruck").transform.GetComponent<DeathCar>().FixedUpdate();
		}
	}
	
	/// <summary>
	/// The release handlers have no pause check, so releasing during a pause still stops the sound
	/// and resets the sprite.
	/// </summary>
	void RaceOff(GameObject g)
	{
		GameObject.Find("Race").GetComponent<UISprite>().spriteName = "Accelerator1";
		
		g.audio.Stop();
		g.audio.loop = false;
		
		raceoff = true;
		raceon = false;
		brekon = false;
		brekoff = false;
		GameObject.Find("DaTruck").transform.GetComponent<DeathCar>().FixedUpdate();
	}

	void BrekOn(GameObject g)
	{
		if(off_pause)
		{
			GameObject.Find("Break").GetComponent<UISprite>().spriteName = "break2";
			if (gamelogic_engine.music == 1){
				g.audio.Play();
				g.audio.loop = true;
			}
			brekon = true;
			raceon = false;
			raceoff = false;
			brekoff = false;
			GameObject.Find("DaTruck").transform.GetComponent<DeathCar>().FixedUpdate();
		}
	}
	
	void BrekOff(GameObject g)
	{
		GameObject.Find("Break").GetComponent<UISprite>().spriteName = "break1";
		g.audio.Stop();
		g.audio.loop = false;
		brekoff = true;
		raceon = false;
		raceoff = false;
		brekon = false;
		GameObject.Find("DaTruck").transform.GetComponent<DeathCar>().FixedUpdate();
	}
	
	
	/// <summary>
	/// BoostOn sets only booston and leaves the race and brake flags as they are.
	/// </summary>
	private void BoostOn()
	{
		if(off_pause)
		{
			booston = true;
			GameObject.Find("DaTruck").transform.GetComponent<DeathCar>().FixedUpdate();
		}
	}
	
	private void BoostOff()
	{
		booston = false;
	}
	
	
	private void GetBoost()
	{
		if(off_pause)
		{
			getboost = true;
		}
	}
	
	
	/// <summary>
	/// OnPause sets on_pause and off_pause as opposites, as Pause_off and home also do.
	/// </summary>
	void OnPause()
	{
		gamelogic_engine.sound_on = true;
		Replay_Btn.SetActive(false);
		on_pause = true;
		off_pause = false;
		Time.timeScale = 0;
		NGUITools.SetActive(pause_on, false);
		NGUITools.SetActive(pause_prompt, true);
	}
	
	void Pause_off()
	{
		gamelogic_engine.sound_on = true;
		on_pause = false;
		off_pause = true;
		Replay_Btn.SetActive(true);
		Time.timeScale = 1;
		NGUITools.SetActive(pause_on, true);
		NGUITools.SetActive(pause_prompt, false);
	}
	
	
	void Jump()
	{
		jump_on = true;
		jump_off = false;
	}
	
	#region Count Timer
	/// <summary>
	/// WaitForSeconds uses scaled time, so the countdown halts while timeScale is 0. Each tick
	/// shows the current value, then either ends or subtracts fillvalue and starts itself again.
	/// For example, int_Time 30 gives steps of 1/30, so the shown value reaches about 0 on tick 31,
	/// and the prompt appears on tick 31 or 32 depending on float rounding.
	/// </summary>
	private IEnumerator WaitForTime()
	{
		yield return new WaitForSeconds(1);
		niddle.GetComponent<UISprite>().fillAmount = float_CountTime;
		
		if(float_CountTime < 0)
		{
			StopCoroutine("ScoreCount");
			SetSubmitScore_Off();
		}
		else
		{
			float_CountTime -= fillvalue;
			StartCoroutine("WaitForTime");
		}
		
	}
	
	/// <summary>
	/// 1f keeps the division from being integer division. Example: int_Time 40 gives 0.025 per
	/// second.
	/// </summary>
	void calculation()
	{
		fillvalue = 1f / int_Time;
	}
	
	
	/// <summary>
	/// Sets each level's time limit in seconds and the matching drop per tick. Levels outside 1 to
	/// 20 match no case and keep the earlier values.
	/// </summary>
	void AssignTime()
	{
		switch(MainMenu.gameLevel)
		{
		case 1: int_Time = 30;
			float_Time = 1;
			calculation();
			break;
			
		case 2: int_Time = 30;
			float_Time = 1;
			calculation();
			
			break;	
			
		case 3: int_Time = 35;
			float_Time = 1;
			calculation();
			
			break;
			
		case 4: int_Time = 35;
			float_Time = 1;
			calculation();
			
			break;
			
		case 5: int_Time = 40;
			float_Time = 1;
			calculation();
			
			break;
			
		case 6: int_Time = 40;
			float_Time = 1;
			calculation();
			
			break;
			
		case 7: int_Time = 40;
			float_Time = 1;
			calculation();
			
			break;
			
		case 8: int_Time = 45;
			float_Time = 1;
			calculation();
			
			break;
			
		case 9: int_Time = 45;
			float_Time = 1;
			calculation();
			
			break;
			
		case 10: int_Time = 45;
			float_Time = 1;
			calculation();
			
			break;
			
		case 11: int_Time = 40;
			float_Time = 1;
			calculation();
			
			break;
			
		case 12: int_Time = 50;
			float_Time = 1;
			calculation();
			
			break;
			
		case 13: int_Time = 50;
			float_Time = 1;
			calculation();
			
			break;
			
		case 14: int_Time = 50;
			float_Time = 1;
			calculation();
			
			break;
			
		case 15: int_Time = 60;
			float_Time = 1;
			calculation();
			
			break;
			
		case 16: int_Time = 70;
			float_Time = 1;
			calculation();
			
			break;
			
		case 17: int_Time = 90;
			float_Time = 1;
			calculation();
			
			break;
			
		case 18: int_Time = 110;
			float_Time = 1;
			calculation();
			
			break;
			
		case 19: int_Time = 120;
			float_Time = 1;
			calculation();
			
			break;
			
		case 20: int_Time = 120;
			float_Time = 1;
			calculation();
			
			break;
		}
		
	}
		
	#endregion
	
	void re_play()
	{
		gamelogic_engine.sound_on = true;
		// While paused, a replay press only writes a log line.
		if(on_pause)
		{
			Debug.Log("Hello... M in Pause Mode");
		}
		else
		{
			keep_score = true;
			raceon = false;
			brekon = false;
			// Reloads the current scene by its index rather than by name.
			Application.LoadLevel(Application.loadedLevel);	
		}
		
	}
	
	/// <summary>
	/// yes confirms the exit prompt opened in Update and goes to the main menu; no closes the
	/// prompt and resumes.
	/// </summary>
	void yes()
	{
		Application.LoadLevel("MainMenu");
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		Time.timeScale = 1;
		btn_true();		
	}
	
	void no()
	{
		Time.timeScale = 1;
		btn_true();
	}
	
	/// <summary>
	/// Hides the pause, replay and boost controls while a prompt is open. btn_true shows them again
	/// and also closes the exit prompt.
	/// </summary>
	void butn_false()
	{
		NGUITools.SetActive(pause_on, false);
		NGUITools.SetActive(pause_prompt, false);
		NGUITools.SetActive(replay, false);
		NGUITools.SetActive(get_boost, false);
		NGUITools.SetActive(boost_butn, false);
	}
	
	void btn_true()
	{
		NGUITools.SetActive(exit_prompt, false);
		NGUITools.SetActive(pause_on, true);
		NGUITools.SetActive(replay, true);
		NGUITools.SetActive(get_boost, true);
		NGUITools.SetActive(boost_butn, true);
	}
	
	/// <summary>
	/// Clears the pause state before leaving, because on_pause and off_pause are static and would
	/// otherwise carry into the next scene.
	/// </summary>
	void home()
	{
		gamelogic_engine.sound_on = true;
		Replay_Btn.SetActive(true);
		on_pause = false;
		off_pause = true;
		
		Time.timeScale = 1;
		Application.LoadLevel("MainMenu");
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		
	}
	
	void main()
	{
		Application.LoadLevel("MainMenu");
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		
	}
}
