/*
 * Reacts to the car's trigger contacts by tag. Each boost, money or trash object it touches is
 * destroyed, and a clip loaded from Resources plays only while gamelogic_engine.music equals 1. A
 * boost spawns BoostFx at the car, then either refills the car's DeathCar bar or banks one boost
 * on the CarGameManager found on the main camera. Money raises the GameComplete score by 16 and
 * the coin count by one.
 */
using UnityEngine;

public class CarCollisions : MonoBehaviour {

    AudioClip MoneyClip;
    AudioClip BoostClip;
    public Transform BoostFx;
    AudioClip obj_collision_audio;
    GameObject roof;
    void Start()
    {
        roof = GameObject.FindGameObjectWithTag("Roof");
    }
    void Update()
    {
    }
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Boost")
        {

            Instantiate(BoostFx, transform.position, Quaternion.identity);
            Destroy(coll.gameObject);
            // The bar gets the boost only when it is empty (0 or below), so a bar at 0.3 leaves
            // the boost banked in the manager instead.
            if (GetComponent<DeathCar>().fillValue <= 0)
            {
                GetComponent<DeathCar>().fillValue++;
            }
            else
            {
                Camera.main.GetComponent<CarGameManager>().boost++;
            }
            if (gamelogic_engine.music == 1)
            {
                BoostClip = Resources.Load("sounds/Boost", typeof(AudioClip)) as AudioClip;
                GetComponent<AudioSource>().PlayOneShot(BoostClip);
            }
          
        }
        if (coll.gameObject.tag == "Money")
        {
            Destroy(coll.gameObject);
            GameComplete.Cur_Score += 16;
            GameComplete.cur_Coins++;
            if (gamelogic_engine.music == 1)
            {
                MoneyClip = Resources.Load("sounds/coin", typeof(AudioClip)) as AudioClip;
                GetComponent<AudioSource>().PlayOneShot(MoneyClip);
            }
        }

        if (coll.gameObject.tag == "Trash")
        {
            if (gamelogic_engine.music == 1)
            {
                obj_collision_audio = Resources.Load("sounds/contact", typeof(AudioClip)) as AudioClip;
                GetComponent<AudioSource>().PlayOneShot(obj_collision_audio);
            }
            Destroy(coll.gameObject);

        }
    }
}
