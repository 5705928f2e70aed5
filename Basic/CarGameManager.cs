using UnityEngine;

[System.Serializable]
public class CarGameManager : MonoBehaviour
{
    public bool paused;
    [System.NonSerialized]
    public static int Score;
    public GUIText MyScoreText;
    private GameObject MyCar;

    public Texture2D PauseImg;
    public Texture2D PauseIcon;
    public Texture2D BgImg;
    public int x;
    public int y;


    public virtual void Start()
    {
        /* This is the link to the vehicle */
        MyCar = GameObject.FindGameObjectWithTag("Car");
        // Score is static, so it would carry over a level reload without this reset.
        Score = 0;
        SetPause(false);
        // The cursor stays locked during play and is released only while paused.
        Screen.lockCursor = true;
    }

    public virtual void SetPause(bool pause)
    {
        if (pause)
        {
            paused = true;

            /* Pausing the game means to set the time scale to 0, omitting the
             * physics calculation. This way everything will stay froze and we
             * can show a message, for example.*/
            Time.timeScale = 0;
        }
        else
        {
            paused = false;
            Time.timeScale = 1;
        }
    }

    public virtual void Update()
    {
        // Looked up every frame so the camera keeps following after the car object is replaced.
        MyCar = GameObject.FindGameObjectWithTag("Car");
        MyScoreText.text = Score.ToString();

        if (Input.GetKeyDown(KeyCode.P))
        {
            if (paused)
                SetPause(false);
            else
                SetPause(true);

            if (paused)
                Screen.lockCursor = false;
            else
                Screen.lockCursor = true;
        }

    }

    /// <summary>
    /// GUI.Button only works during OnGUI, so this is meant to be called from there and not as an
    /// ordinary method.
    /// </summary>
    public virtual void Reset()
    {
        /* Using OnGUI will create a buttom and restart the level in the case this is pressed. */
        if (GUI.Button(new Rect(400, 325, 200, 60), "Reset")) Application.LoadLevel(Application.loadedLevel);
    }

    public virtual void OnGUI()
    {
        if (paused)
        {
            GUI.DrawTexture(new Rect(190, 15, 600, 400), BgImg);
            GUI.DrawTexture(new Rect(454, 20, 100, 100), PauseIcon);
            GUI.DrawTexture(new Rect(300, 100, 400, 175), PauseImg);
            Reset();
        }
    }

    public virtual void LateUpdate()
    {
        // The camera sits 3 units ahead and 2 units above the car; in LateUpdate it follows the
        // position after this frame's movement.
        Vector3 cameraPos = Camera.main.transform.position;
        cameraPos.x = MyCar.transform.position.x + 3;
        Camera.main.transform.position = cameraPos;

        cameraPos = Camera.main.transform.position;
        cameraPos.y = MyCar.transform.position.y + 2;
        Camera.main.transform.position = cameraPos;

    }
}
