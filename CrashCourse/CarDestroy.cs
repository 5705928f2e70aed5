/*
 * Ends a run when the car's trigger touches a ground, line or game-over-line tag. The first such
 * contact sets Fire, spawns Explosion at the car and starts WaitFor, which after three seconds
 * finds the GameComplete object and submits the score. Only the game-over line also clears
 * LevelComplete.is_live. Start records the spawn pose that Respawn puts back, together with Fire
 * and a time scale of 1.
 */
using UnityEngine;
using System.Collections;

public class CarDestroy : MonoBehaviour
{
    GameObject Vehicle;
    GameObject plank;
    GameObject wheel;
    Vector2 SpawnPos;
    Quaternion SpawnRot;
    public Transform Explosion;
    bool Fire;
    AudioClip fire_audio;
    int old_score;
    bool _isTese;

    void Start()
    {
        Vehicle = GameObject.FindGameObjectWithTag("Car");
        wheel = GameObject.FindGameObjectWithTag("Tire");
        plank = GameObject.FindGameObjectWithTag("Plank");
        Fire = false;
        SpawnPos = transform.position;
        SpawnRot = transform.rotation;
        fire_audio = Resources.Load("sounds/fire", typeof(AudioClip)) as AudioClip;
        
    }

    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        // Fire guards every case, so a later contact starts no second explosion or score
        // submission.
        if (coll.gameObject.tag == "Ground" && !Fire)
        {
            Fire = true;
            OnFire();
        }
        if (coll.gameObject.tag == "Line" && !Fire)
        {
            Fire = true;
            OnFire();
        }
        if (coll.gameObject.tag == "Game_over_line" && !Fire)
        {
            Fire = true;
            LevelComplete.is_live = false;
            OnFire();
        }

    }

    void Respawn()
    {
        Vehicle.transform.rotation = SpawnRot;
        Vehicle.transform.position = SpawnPos;
        Fire = false;
        Time.timeScale = 1;
    }

    void OnFire()
    {
        Instantiate(Explosion, transform.position, Quaternion.identity);
        // The coroutine is started by its name as a string, so renaming WaitFor breaks this call
        // without a compile error.
        StartCoroutine("WaitFor");
    }

    IEnumerator WaitFor()
    {
        yield return new WaitForSeconds(3);
        GameObject.Find("GameComplete").transform.GetComponent<GameComplete>().Submit_Score();

    }
}
