/*
 * Runs the level's HUD, pause and camera around static state on GameComplete. Start either
 * restores carried-over score and coins from PlayerPrefs or zeroes them, and Update writes the
 * score, coin and boost labels each frame and toggles pause on P. OnGUI draws the pause overlay
 * and moves one banked boost into the car's DeathCar bar per getboost signal, while LateUpdate
 * makes the camera follow the car. Other scripts fetch this component from Camera.main to reach
 * the boost count.
 */
using UnityEngine;

// Keeps track of the score and coins

public class CarGameManager : MonoBehaviour
{
    public bool paused = false;
    public int Score;
    public int Coins;
    public int boost;
    GameObject MyCar;
    GameObject Game_over_line;
    float line_x;
    float camera_x;
    public Texture2D PauseImg;
    public Texture2D PauseIcon;
    public Texture2D BgImg;
    public int x;
    public int y;
    public static GameObject panel_submitboard;


    // Use this for initialization
    void Start()
    {
        MyCar = GameObject.FindGameObjectWithTag("Car");
        // keep_score set means the score and coins carried over from the previous level are
        // restored from PlayerPrefs instead of starting at zero.
        if (GameComplete.keep_score == true)
        {
            // Clearing the flag first makes the carry-over apply to one load only; this branch
            // also leaves the pause state and cursor lock as they were.
            GameComplete.keep_score = false;
            GameComplete.Cur_Score = PlayerPrefs.GetInt("Current_Score");
            GameComplete.cur_Coins = PlayerPrefs.GetInt("cur_Coins");
            GameComplete.Load_Level_Prefebs();
        }
        else
        {
            Score = 0;
            boost = 0;
            Coins = 0;
            GameComplete.cur_Coins = 0;
            GameComplete.Cur_Score = 0;
            SetPause(false);
            Screen.lockCursor = true;
            GameComplete.Load_Level_Prefebs();

        }


    }


    void Awake()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
        {
            using (AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("ctx"))
            {
                obj.Call("setAdLayout", 0, 1);

            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        MyCar = GameObject.FindGameObjectWithTag("Car");
        GameComplete.score_lbl.GetComponent<UILabel>().text = "" + GameComplete.Cur_Score;
        GameComplete.coins_lbl.GetComponent<UILabel>().text = "" + GameComplete.cur_Coins;
        GameComplete.boost_lbl.GetComponent<UILabel>().text = "" + boost;
        // Stores the Score field, not GameComplete.Cur_Score, which is the value the label
        // displays.
        PlayerPrefs.SetInt("score", Score);
        if (Input.GetKeyDown(KeyCode.P))
        {
            if (paused == true)
            {
                SetPause(false);
            }
            else
            {
                SetPause(true);
            }
            if (paused == true)
            {
                Screen.lockCursor = false;
            }
            else
            {
                Screen.lockCursor = true;
            }
        }
    }

    // Sets the pause state
    public bool SetPause(bool pause)
    {
        if (pause)
        {
            paused = true;
            // A time scale of 0 halts physics and scaled-time waits such as WaitForSeconds until
            // it is set back to 1.
            Time.timeScale = 0f;
            return true;
        }
        else
        {
            paused = false;
            Time.timeScale = 1f;
            return true;
        }
    }

    public void Reset()
    {
        if (GUI.Button(new Rect(400, 325, 200, 60), "Reset"))
        {
            Application.LoadLevel(Application.loadedLevel);
        }
    }

    public void OnGUI()
    {

        if (paused == true)
        {
            GUI.DrawTexture(new Rect(10, 10, 60, 60), BgImg, ScaleMode.ScaleToFit, true, 10.0F);
            GUI.DrawTexture(new Rect(10, 10, 60, 60), PauseIcon, ScaleMode.ScaleToFit, true, 10.0F);
            GUI.DrawTexture(new Rect(10, 10, 60, 60), PauseImg, ScaleMode.ScaleToFit, true, 10.0F);
            Reset();
        }
        // Each getboost signal moves one banked boost into the bar. From fill 0.4 and boost 2 it
        // gives fill 1.4, which DeathCar.Update clamps to 1, and boost 1.
        if (boost > 0)
        {
            if (GameComplete.getboost == true)
            {
                GameComplete.getboost = false;

                MyCar.GetComponent<DeathCar>().fillValue++;
                boost--;

            }
        }

    }
    void LateUpdate()
     {
       
        line_x = GameComplete.Game_over_line.transform.localPosition.x;
         camera_x = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().transform.position.x;
        // With the game-over line at x 100, the camera stops following in x once past 89 and only
        // tracks the car's height; the line's local x is compared with the camera's world x.
        if (camera_x > line_x - 11)
        {
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().transform.position = new Vector3(GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().transform.position.x, MyCar.transform.position.y,
        transform.position.z);
        }
        else
        {
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().transform.position = new Vector3(MyCar.transform.position.x + 3,
         transform.position.y, transform.position.z);
            // When this component sits on the camera, this second write reads back the x just set
            // by the first, so the camera ends at the car's x plus 3 and y plus 2.
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().transform.position = new Vector3(transform.position.x,
             MyCar.transform.position.y + 2, transform.position.z);
        }
    }
}
