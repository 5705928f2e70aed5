/*
 * Drives the car and tracks its nitro. While W or S is held, FixedUpdate turns both wheels by
 * power times force. Holding D with more than 1 nitro starts a boost that spends 2 nitro and adds
 * 0.5 to force for two seconds. The static Nitro is shared with CarCollisions, which adds 50 on a
 * boost pickup, and Update clamps it to 0–100.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class DeathCar : MonoBehaviour
{
    float force = 2;
    public float power;
    [System.NonSerialized]
    public static Camera main;

    public GameObject RWheel;
    public GameObject FWheel;
    float speed;
    public GUIText mphDisplay;
    [System.NonSerialized]
    public static float Nitro;    
    public Texture2D NosTexture;

    public virtual void Start()
    {
        Nitro = 100;
    }

    public virtual void Update()
    {
        speed = rigidbody2D.velocity.magnitude * 4;
        mphDisplay.text = Mathf.Floor(speed) + " MPH";
        

        if (Nitro >= 100)
            Nitro = 100;
        // An empty meter stays empty until a boost pickup.
        if (Nitro <= 0)
            Nitro = 0;
    }

    public virtual void FixedUpdate()
    {
        if (Input.GetKey(KeyCode.W))
        {
            FWheel.rigidbody2D.AddTorque(power * force * -1);
            RWheel.rigidbody2D.AddTorque(power * force * -1);
        }
        if (Input.GetKey(KeyCode.S))
        {
            FWheel.rigidbody2D.AddTorque(power * force);
            RWheel.rigidbody2D.AddTorque(power * force);
        } 
        // A new boost starts every physics step that D is held, so overlapping boosts stack their
        // force gains.
        if (Input.GetKey(KeyCode.D) && Nitro > 1)
                StartCoroutine(SetBoost(true));   
        
    }


    public virtual IEnumerator SetBoost(bool boost)
    {
       if (boost)
        {
            Nitro -= 2;
            force += 0.5f;

            yield return new WaitForSeconds(2);

            force -= 0.5f;    
        }
    }

	public virtual void OnGUI ()
	{
        // The group width clips the 290-pixel texture, so Nitro 50 shows 150 pixels of it.
        int barWidth = (int)(Nitro * 3);

        GUI.BeginGroup(new Rect(Screen.width - 790, 479, barWidth, 30));

        GUI.DrawTexture(new Rect(0, 0, 290, 30), NosTexture);

        GUI.EndGroup();
	}
	
}
