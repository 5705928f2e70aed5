/*
 * Dresses the car and driver for the current level at start. MainMenu.gameLevel picks one of five
 * bands of four levels (1–4 up to 17–20), and each band sets the car body, driver body and helmet
 * sprites loaded from Resources. When MainMenu.mode1 is set, the second wheel joint's anchor moves
 * and the truck body set replaces the car body, with the same driver sprites. Levels outside 1–20
 * change no sprite, and the wheel joints are gathered first because the mode1 branch needs tire2.
 */
using UnityEngine;

public class ChangeCar : MonoBehaviour
{
    public Sprite Carbody;
    WheelJoint2D tire1;
    WheelJoint2D tire2;
    SpriteRenderer myRenderer;
    void Start()
    {
        WheelJoint2D[] wheellist = gameObject.GetComponents<WheelJoint2D>();
        // Index 0 fills tire1 and every later index fills tire2 from element 1, so with one joint
        // tire2 stays null and with three it is assigned twice.
        for (int i = 0; i < wheellist.Length; i++)
        {
            if (i == 0)
            {
                tire1 = wheellist[0];
            }
            else
            {
                tire2 = wheellist[1];
            }
        }
        Resources.LoadAll("Carbody", typeof(Sprite));
 
        // Each band is open below and closed above, so level 4 takes the first set and level 5 the
        // second; level 6 gives CarBody_1, CrashBody_1 and Helmet_1.
        if (MainMenu.gameLevel > 0 && MainMenu.gameLevel <= 4)
        {
            // Resources.Load with as Sprite yields null when the path is missing or is not a
            // Sprite, which leaves the renderer showing no sprite.
            gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load("Carbody/CarBody_0", typeof(Sprite)) as Sprite;
            // GameObject.Find with a slash path walks the named hierarchy, so the scene needs
            // DaTruck with a DRIVER child holding Body and Head; a missing object makes Find
            // return null and the GetComponent call throw.
            GameObject.Find("DaTruck/DRIVER/Body").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load("Body/CrashBody_0", typeof(Sprite)) as Sprite;
            GameObject.Find("DaTruck/DRIVER/Head").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load("Helmet/Helmet_0", typeof(Sprite)) as Sprite;
        }
   
        if (MainMenu.gameLevel > 4 && MainMenu.gameLevel <= 8)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load("Carbody/CarBody_1", typeof(Sprite)) as Sprite;
            GameObject.Find("DaTruck/DRIVER/Body").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load("Body/CrashBody_1", typeof(Sprite)) as Sprite;
            GameObject.Find("DaTruck/DRIVER/Head").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load("Helmet/Helmet_1", typeof(Sprite)) as Sprite;
        }
      
        if (MainMenu.gameLevel > 8 && MainMenu.gameLevel <= 12)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load("Carbody/CarBody_2", typeof(Sprite)) as Sprite;
            GameObject.Find("DaTruck/DRIVER/Body").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load("Body/CrashBody_2", typeof(Sprite)) as Sprite;
            GameObject.Find("DaTruck/DRIVER/Head").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load("Helmet/Helmet_2", typeof(Sprite)) as Sprite;
        }
   
        if (MainMenu.gameLevel > 12 && MainMenu.gameLevel <= 16)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load("Carbody/CarBody_3", typeof(Sprite)) as Sprite;
            GameObject.Find("DaTruck/DRIVER/Body").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load("Body/CrashBody_3", typeof(Sprite)) as Sprite;
            // Helmets stop following the band number after the third band: levels 13–16 reuse
            // Helmet_2 and 17–20 reuse Helmet_1.
            GameObject.Find("DaTruck/DRIVER/Head").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load("Helmet/Helmet_2", typeof(Sprite)) as Sprite;
        }
   
        if (MainMenu.gameLevel > 16 && MainMenu.gameLevel <= 20)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load("Carbody/CarBody_4", typeof(Sprite)) as Sprite;
            GameObject.Find("DaTruck/DRIVER/Body").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load("Body/CrashBody_4", typeof(Sprite)) as Sprite;
            GameObject.Find("DaTruck/DRIVER/Head").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load("Helmet/Helmet_1", typeof(Sprite)) as Sprite;
        }
        // This block runs after the car-body block, so in mode1 the sprite chosen above is
        // overwritten; only the body path changes, from Carbody/CarBody_n to Car/TruckBody-n.
        if (MainMenu.mode1 == true)
        {
            // The anchor is in the joint's local space, moving the second wheel's mount to (-1.57,
            // -0.81) for the truck body.
            tire2.anchor = new Vector2(-1.57f, -0.81f);
        if (MainMenu.gameLevel > 0 && MainMenu.gameLevel <= 4)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load("Car/TruckBody-0", typeof(Sprite)) as Sprite;
            GameObject.Find("DaTruck/DRIVER/Body").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load("Body/CrashBody_0", typeof(Sprite)) as Sprite;
            GameObject.Find("DaTruck/DRIVER/Head").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load("Helmet/Helmet_0", typeof(Sprite)) as Sprite;
        }

        if (MainMenu.gameLevel > 4 && MainMenu.gameLevel <= 8)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load("Car/TruckBody-1", typeof(Sprite)) as Sprite;
            GameObject.Find("DaTruck/DRIVER/Body").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load("Body/CrashBody_1", typeof(Sprite)) as Sprite;
            GameObject.Find("DaTruck/DRIVER/Head").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load("Helmet/Helmet_1", typeof(Sprite)) as Sprite;
        }

        if (MainMenu.gameLevel > 8 && MainMenu.gameLevel <= 12)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load("Car/TruckBody-2", typeof(Sprite)) as Sprite;
            GameObject.Find("DaTruck/DRIVER/Body").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load("Body/CrashBody_2", typeof(Sprite)) as Sprite;
            GameObject.Find("DaTruck/DRIVER/Head").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load("Helmet/Helmet_2", typeof(Sprite)) as Sprite;
        }

        if (MainMenu.gameLevel > 12 && MainMenu.gameLevel <= 16)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load("Car/TruckBody-3", typeof(Sprite)) as Sprite;
            GameObject.Find("DaTruck/DRIVER/Body").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load("Body/CrashBody_3", typeof(Sprite)) as Sprite;
            GameObject.Find("DaTruck/DRIVER/Head").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load("Helmet/Helmet_2", typeof(Sprite)) as Sprite;
        }

        // A level above 20 matches no band here, so in mode1 tire2 is moved but every sprite keeps
        // its scene default.
        if (MainMenu.gameLevel > 16 && MainMenu.gameLevel <= 20)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load("Car/TruckBody-4", typeof(Sprite)) as Sprite;
            GameObject.Find("DaTruck/DRIVER/Body").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load("Body/CrashBody_4", typeof(Sprite)) as Sprite;
            GameObject.Find("DaTruck/DRIVER/Head").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load("Helmet/Helmet_1", typeof(Sprite)) as Sprite;
        }
    }
        
    }

    void Update()
    {
    }
}
