using UnityEngine;
using System.Collections;

public class DeathCar : MonoBehaviour {

	public float power;
	static Camera main;
	public GameObject RWheel;
	public GameObject FWheel;
	float speed;
	float force =2;
    public Texture2D BackTexture;
    public Texture2D NosTexture;
    public float Nitro;
	GameObject MyCar;
	public float fillValue;
    AudioClip acc_audio;


	void Start () {
        acc_audio = Resources.Load("sounds/1", typeof(AudioClip)) as AudioClip;
        Nitro = 100;
		fillValue = 1.0f;
		MyCar = GameObject.FindGameObjectWithTag("Car");
	}
	
	void Update () {
		// The displayed speed is 4 times the velocity magnitude, so 10 units per second shows as
		// "40 MPH".
		speed = rigidbody2D.velocity.magnitude * 4;

		GameComplete.speed_lbl.GetComponent<UILabel>().text = Mathf.Floor(speed) + " MPH";
		
		// fillValue is clamped to 0..1 only here once per frame, so pickups and boosts can push it
		// briefly outside that range.
		if(fillValue >= 1)
		{
			fillValue = 1;
		}
		if(fillValue <= 0)
		{
			fillValue = 0;
		}
	}
	public void FixedUpdate ()
	{
		if (Input.GetKey(KeyCode.W) || GameComplete.raceon == true)
		{
            // The sound starts only when it is not already playing, so it plays through while the
            // throttle or brake is held.
            if (!GetComponent<AudioSource>().isPlaying)
                GetComponent<AudioSource>().Play();
            // A negative torque drives forward and a positive torque brakes or reverses; the
            // throttle is 1.3 times stronger.
            FWheel.rigidbody2D.AddTorque(power * force * -1.3f);
			RWheel.rigidbody2D.AddTorque(power * force * -1.3f);
		}
		if (Input.GetKey(KeyCode.S) || GameComplete.brekon == true)
		{
            if (!GetComponent<AudioSource>().isPlaying)
                GetComponent<AudioSource>().Play();
            FWheel.rigidbody2D.AddTorque(power * force * 1.0f);
			RWheel.rigidbody2D.AddTorque(power *  force * 1.0f);
		}
		if (Input.GetKey(KeyCode.N) )
		{
		}
		// Both the keyboard path and the on-screen booston path need fill above 0.
		if( Input.GetKey(KeyCode.D) && fillValue > 0 || GameComplete.booston == true &&fillValue >0)
		{
            // Each physics step of boosting costs 0.02 in total, counting this line and the
            // coroutine, so a full bar of 1 lasts about 50 steps.
            fillValue -= 0.01f;
			StartCoroutine("SetBoost", true);
		}
		if(Input.GetKey(KeyCode.B)&&Camera.main.GetComponent<CarGameManager>().boost>0)
		{
			// A banked boost goes into the bar, as the Get Boost button's path does.
			fillValue++;
			Camera.main.GetComponent<CarGameManager> ().boost--;

		}
		else 
		{
		}
	}

	/// <summary>
	/// Each call adds 0.5 to force for 2 seconds, and calls stack, so holding boost builds force up
	/// until the earlier calls expire.
	/// </summary>
	IEnumerator SetBoost(bool boost)
	{
		if (boost == true)
		{
            {
                fillValue -= 0.01f;
                force += 0.5f;
                yield return new WaitForSeconds(2);
                force -= 0.5f;
            }
		}
	}

	void OnGUI()
	{
		GameComplete.juicebar.GetComponent<UISprite>().fillAmount = fillValue;
	}
}
