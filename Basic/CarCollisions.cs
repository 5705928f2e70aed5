using UnityEngine;


[System.Serializable]
public class CarCollisions : MonoBehaviour
{
    /* Triggers are used to test the collison of an object without stopping it from
     * passing through its collider.
     */

    public Transform BoostFx;

    /* Each level needs a load instruction with a unique level name. 
     * After the level is complete you can replace the these debug messages
     * with your preffered action. The simplest would be going to the next level */
    public Transform LEVEL_2;

    /// <summary>
    /// Handles pickups by tag; a collider with none of these tags is ignored, and one trigger can
    /// match only one branch since a tag is a single value.
    /// </summary>
    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Boost")
        {
            Instantiate(BoostFx, transform.position, Quaternion.identity);
            Destroy(coll.gameObject);
            // Nitro may pass 100 here; DeathCar clamps it back to 100 on its next Update.
            DeathCar.Nitro = DeathCar.Nitro + 50;
        }
        if (coll.tag == "Money")
        {
            Destroy(coll.gameObject);
            // Each money pickup adds a fixed 16 points.
            CarGameManager.Score = CarGameManager.Score + 16;
        }
        if (coll.gameObject.tag == "Bounds")
            Debug.Log("level complete");
    }

}
