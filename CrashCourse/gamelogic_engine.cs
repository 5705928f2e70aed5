/*
 * Drives an Android game's startup and ad layer from a Unity object that survives scene loads,
 * calling methods on the static ctx object of a Java activity class through JNI. Awake hides ads
 * and sets up the interstitial and recommend button, starts polling for the ad interval, and
 * either loads MainMenu or shows the privacy prompt until PrivacyAccepted runs. Start hides the
 * splash, sends the app id, restores the music setting and starts sign-in if needed. Each frame,
 * Update plays a requested button sound and shows an interstitial once the shared counter reaches
 * the interval, while OnGUI draws the exit prompt whenever the static is_show_prompt flag is set.
 */
using UnityEngine;
using System.Collections;

public class gamelogic_engine : MonoBehaviour {
	/// <summary>
	/// full_ads_counter is the interval fetched from the activity, and 0 means not yet fetched;
	/// nothing in this class increments show_fulladscounter, it is only reset after an ad.
	/// </summary>
	public static int show_fulladscounter = 0, full_ads_counter = 0;
	public static GUISkin ads_skin;
	public static string AppID;
	public static bool isShare = false;
	bool is_login;
	public static bool is_menu = false;
	public static bool is_menu_close = false;
	public static int _CkechSound = 0, _checkbtnsound = 0;
	AudioClip bg_sound, button_sound;
	public static bool btn_soundon;
	public static bool btn_sound_on = true, btn_sound_off;
	public static bool game_sound_on, game_sound_off;
	public static int music;
	public GameObject PrivacyPolicy_Prompt;
	/// <summary>
	/// Frame counter for SwipeTexture's alternating games image.
	/// </summary>
	private int swipe_frames = 0;

	public static int fullAds_counter, sticky_counter = 0;
	bool static_sticky = false;

	public static bool sound_on = false, sound_off = false;
	public static bool is_active_menu = false,is_show_prompt = false;
	public Texture txt_bg,txt_back,txt_exit,_txt_rateus,txt_exit_text;
	public Texture more_games, download_games;
	public Texture games;
	public Texture game_bg;

	bool is_alternate_ads = false;
	/// <summary>
	/// Percentage by which prompt buttons are enlarged beyond their texture size.
	/// </summary>
	float _size = 15f;
	
	void Awake () {
		// Keeps this object, and so its coroutines, alive across the MainMenu load below.
		DontDestroyOnLoad(this);
		PrivacyPolicy_Prompt.SetActive (false);
		// First run stores 0, so the prompt shows until PrivacyAccepted writes 1.
		if(!(PlayerPrefs.HasKey("isPrivacyAccepted")))
		{
			PlayerPrefs.SetInt("isPrivacyAccepted", 0);
		}
		using (AndroidJavaClass jc = new AndroidJavaClass ("com.games.apps.main.MainPanelActivity")) {
			using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("ctx")) {
				activity.Call ("hideAds", true);
			}
		}
		using (AndroidJavaClass jc_Intialize = new AndroidJavaClass ("com.games.apps.main.MainPanelActivity")) {
			using (AndroidJavaObject activity_Intialize = jc_Intialize.GetStatic<AndroidJavaObject>("ctx")) {
				activity_Intialize.Call ("IntializeIntertital");
			}
		}
		using (AndroidJavaClass jc_build = new AndroidJavaClass ("com.games.apps.main.MainPanelActivity")) {
			using (AndroidJavaObject activity_build = jc_build.GetStatic<AndroidJavaObject>("ctx")) {
				activity_build.Call ("setBuildForGplay", "1");
			}
		}
		using (AndroidJavaClass jc_plus = new AndroidJavaClass ("com.games.apps.main.MainPanelActivity")) {
			using (AndroidJavaObject activity_plus = jc_plus.GetStatic<AndroidJavaObject>("ctx")) {
				activity_plus.Call ("intailizeGPlusButton", 0,10,20);
			}
		}
		
		
		using (AndroidJavaClass jc_plus_one = new AndroidJavaClass ("com.games.apps.main.MainPanelActivity")) {
			using (AndroidJavaObject activity_plus_one = jc_plus_one.GetStatic<AndroidJavaObject>("ctx")) {
				activity_plus_one.Call ("intailizeGPlusText","#FEFBF6","Recommend us",9);
			}
		}
		
		using (AndroidJavaClass jc_plus_one_set = new AndroidJavaClass ("com.games.apps.main.MainPanelActivity")) {
			using (AndroidJavaObject activity_plus_one_set = jc_plus_one_set.GetStatic<AndroidJavaObject>("ctx")) {
				activity_plus_one_set.Call ("hideplusOneButton",true);
			}
		}
		// Polls for the ad interval one second later, since the activity may not have it yet.
		StartCoroutine ("wait_ads_counter");
		if(PlayerPrefs.GetInt("isPrivacyAccepted") == 1)
		{
			Application.LoadLevel("MainMenu");
		}
		else
		{
			PrivacyPolicy_Prompt.SetActive(true);
		}
	}
	
	IEnumerator Hide() {
		yield return new WaitForSeconds (1);
		using (AndroidJavaClass jc = new AndroidJavaClass ("com.games.apps.main.MainPanelActivity")) {
			using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("ctx")) {
				activity.Call ("hideSplashView");
			}
		}
	}

	// Use this for initialization
	void Start () {
		// Hides the splash view one second after Start.
		StartCoroutine ("Hide");
		
		button_sound =Resources.Load("sounds/button_sound", typeof(AudioClip)) as AudioClip;
		ads_skin = Resources.Load("New GUISkin") as GUISkin;
		AppID = "1097";

		using (AndroidJavaClass jc = new AndroidJavaClass ("com.games.apps.main.MainPanelActivity")) {
			using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("ctx")) {
				activity.Call ("set_AppId", AppID);
			}
		}

		// First run stores the current static music value; later runs restore the saved one.
		if (!PlayerPrefs.HasKey ("music")) {
			PlayerPrefs.SetInt ("music", music);
		} else {
			music=PlayerPrefs.GetInt("music");
		}
		using (AndroidJavaClass jc_login = new AndroidJavaClass ("com.games.apps.main.MainPanelActivity")) {
			using (AndroidJavaObject activity_login = jc_login.GetStatic<AndroidJavaObject>("ctx")) {
				is_login = activity_login.Call<bool>("isLogin");
			}
		}
		// Starts the sign-in flow only when the activity reports no logged-in user.
		if (!is_login) {
			using (AndroidJavaClass jc_onlogin = new AndroidJavaClass ("com.games.apps.main.MainPanelActivity")) {
				using (AndroidJavaObject activity_onlogin = jc_onlogin.GetStatic<AndroidJavaObject>("ctx")) {
					activity_onlogin.Call ("onSignInButtonClicked");
				}
			}
		}
	}

	/// <summary>
	/// While the prompt is open, shows download_games below 30 frames and more_games from 30, so
	/// the games button alternates; at 51 the counter is reset before the increment, so after the
	/// first pass it cycles through 1 to 51.
	/// </summary>
	void SwipeTexture()
	{
		if (is_show_prompt) {
			if (swipe_frames >= 30) {
				games = more_games;
			} else if (swipe_frames < 30) {
				games = download_games;
			}
			
			if (swipe_frames > 50) {
				swipe_frames = 0;
			}
			
			swipe_frames = swipe_frames + 1;
		}
	}

	void Update () {
		SwipeTexture ();
		
		// The flag is cleared only when the sound plays, so a request made while music is not 1
		// stays pending until music becomes 1.
		if (sound_on && music == 1) {

			sound_on = false;
			
			GetComponent<AudioSource>().volume = 1f;
			GetComponent<AudioSource>().PlayOneShot(button_sound);
		}


		// With an interval of 3, the third count triggers an ad and restarts counting at 0; an
		// interval of 0 never triggers one.
		if (show_fulladscounter == full_ads_counter && full_ads_counter!=0 ) {
			show_fulladscounter=0;
			showfullAds();
		}
	}
	
	void OnGUI () {
		if (is_show_prompt) {
			prompt_cp();
		}
	}
	/// <summary>
	/// Called on every OnGUI event while is_show_prompt is set; positions use an 800 by 480
	/// reference layout scaled to the screen.
	/// </summary>
	void prompt_cp() {
		GUI.skin = ads_skin;
		
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), game_bg);
		
		// GUI colors use a 0 to 1 range: the overlay is drawn at 50 of 255, and 255 clamps to
		// fully opaque.
		GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, 50 / 255f);
		
		
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), txt_bg);
		
		GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, 255);
		
		GUI.DrawTexture (new Rect (Screen.width * 230f / 800, Screen.height * 20.0f / 480, Screen.width * txt_exit_text.width / 800f, Screen.height * txt_exit_text.height / 480f), txt_exit_text);
		
		// Button width and height are both scaled by Screen.width/800 to keep the texture's aspect
		// ratio: a 100 by 40 texture with _size 15 becomes 115 by 46 reference units, or 230 by 92
		// pixels on a 1600 wide screen.
		GUI.DrawTexture (new Rect ( Screen.width*5f/800,Screen.height *255f/480,
		                           Screen.width*(txt_exit.width + _size * txt_exit.width/100)/800, Screen.width*(txt_exit.height + _size * txt_exit.height/100)/800), txt_exit);
		
		
		// An empty-labelled button over the drawn texture makes the texture clickable; it must use
		// the same Rect as the draw above.
		if (GUI.Button (new Rect ( Screen.width*5f/800,Screen.height *255f/480,
		                          Screen.width*(txt_exit.width + _size * txt_exit.width/100)/800, Screen.width*(txt_exit.height + _size * txt_exit.height/100)/800),string.Empty)) {
			
			// Closes the prompt, marks the menu active and asks the activity to exit.
			is_show_prompt=false;
			is_active_menu=true;
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.games.apps.main.MainPanelActivity")) {
				using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("ctx")) {
					activity.Call("exit_Activity");
				}
			}
		}
		GUI.DrawTexture (new Rect (Screen.width*300f/800,Screen.height*260f/480,
		                           Screen.width*(_txt_rateus.width + _size * _txt_rateus.width/100)/800, Screen.width*(_txt_rateus.height + _size * _txt_rateus.height/100)/800), _txt_rateus);
		
		
		if (GUI.Button (new Rect (Screen.width*300f/800 ,Screen.height*260f/480,
		                          Screen.width*(_txt_rateus.width + _size * _txt_rateus.width/100)/800, Screen.width*(_txt_rateus.height + _size * _txt_rateus.height/100)/800), string.Empty)) {
			
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.adventure");
		}
		
		
		GUI.DrawTexture (new Rect ( Screen.width*640f/800, Screen.height*260f/480, 
		                           Screen.width*(txt_back.width + _size * txt_back.width/100)/800, Screen.width*(txt_back.height + _size * txt_back.height/100)/800), txt_back );
		
		if (GUI.Button (new Rect ( Screen.width*640f/800, Screen.height*260f/480 ,
		                          Screen.width*(txt_back.width + _size * txt_back.width/100)/800, Screen.width*(txt_back.height + _size * txt_back.height/100)/800),string.Empty)) {
			
			// Back only closes the prompt and marks the menu active, with no call to the activity.
			is_show_prompt=false;
			is_active_menu=true;
		}
		
		
		GUI.DrawTexture (new Rect (Screen.width*290f/800,Screen.height*360f/480, 
		                           Screen.width*(games.width + _size * games.width/100)/800 ,Screen.width*(games.height + _size * games.height/100)/800), games);
		if (GUI.Button (new Rect (Screen.width*290f/800,Screen.height*360f/480, 
		                          Screen.width*(games.width + _size * games.width/100)/800 ,Screen.width*(games.height + _size * games.height/100)/800),string.Empty)) {
			
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
			
		}
		// Resets the skin so other GUI drawn after this does not inherit ads_skin.
		GUI.skin = null;
	}
	
	
	IEnumerator wait_ads_counter()
	{
		yield return new WaitForSeconds(1);
		using (AndroidJavaClass jc = new AndroidJavaClass ("com.games.apps.main.MainPanelActivity")) {
			using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject> ("ctx")) {
				full_ads_counter = activity.Call<int> ("getInterval");	
			}
		}
		// Restarts itself every second until the activity returns a nonzero interval, after which
		// polling stops.
		if (full_ads_counter == 0) {
			StopCoroutine("wait_ads_counter");
			StartCoroutine ("wait_ads_counter");
		}
	}
	
	void showfullAds()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass ("com.games.apps.main.MainPanelActivity")) {
			using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject> ("ctx")) {
				// Passes the current flag and then flips it, so successive interstitial requests
				// alternate between true and false.
				activity.Call ("loadInterstital",is_alternate_ads);
				is_alternate_ads = !is_alternate_ads;
			}
		}
	}

	/// <summary>
	/// Hides the prompt, records acceptance so later launches go straight to MainMenu, and loads
	/// MainMenu now.
	/// </summary>
	public void PrivacyAccepted()
	{
		PrivacyPolicy_Prompt.SetActive (false);
		PlayerPrefs.SetInt ("isPrivacyAccepted", 1);
		Application.LoadLevel ("MainMenu");
	}
}
