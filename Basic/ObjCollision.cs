using UnityEngine;

[System.Serializable]
public class ObjCollision : MonoBehaviour
{
    /*
     * Collisions are used in the case there is movement and a collider linked to an object
     * this means the gameObject will be affected by collisions events.
     */

    public float Points;
    public Transform ExploFx;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {

    }

    /// <summary>
    /// Only a collision with the car scores; the object then explodes and removes itself.
    /// </summary>
    public virtual void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Car")
        {
            // Points is a float and the sum is truncated, so 10.9 points over a score of 0 gives
            // 10.
            CarGameManager.Score = (int)(CarGameManager.Score + Points);
            Instantiate(ExploFx, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }

}
