using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CarDestroy : MonoBehaviour
{
    /* to prevent the vehicle from turning upside down (9 out of 10 times)
     * make sure the pivot for the middle child
     * of the vehicle asset is aligned at the center
     */
    private GameObject Vehicle;
    private Vector2 SpawnPos;
    private Quaternion SpawnRot;
    public Transform Explosion;
    private bool Fire;

    public virtual void Start()
    {
        // Only the first object tagged "Car" is moved on respawn, which need not be the object
        // this script sits on.
        Vehicle = GameObject.FindGameObjectWithTag("Car");
        Fire = false;
        // The start pose is captured once, so every respawn returns to where this object began.
        SpawnPos = transform.position;  //save spawn, spawning point
        SpawnRot = transform.rotation;
    }

    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        // Fire blocks repeat ground hits from stacking explosions and respawns while the 3 second
        // delay runs.
        if (coll.gameObject.tag == "Ground" && !Fire)
        {
            Fire = true;
            StartCoroutine(OnFire());
        }
    }

    /* Respawn after short delay*/
    public virtual void Respawn()
    {
        Vehicle.transform.rotation = SpawnRot;
        Vehicle.transform.position = SpawnPos;
        // Clearing Fire last re-arms the ground trigger only after the car is back at spawn.
        Fire = false;
    }

    public virtual IEnumerator OnFire()
    {
        //Instantiate explosion prefab after vehicle collides with ground
        Instantiate(Explosion, transform.position, Quaternion.identity);

        //delay, we will use this delay to play explosion animation
        yield return new WaitForSeconds(3);

        //now respawn
        Respawn();

        //make sure to use "transform.{position,rotation}" not world vector "Vector3" 
    }

}
