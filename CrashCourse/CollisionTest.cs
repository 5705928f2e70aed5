using UnityEngine;

public class CollisionTest : MonoBehaviour {

	GameObject Level_Complete;

	void Start () {
		Level_Complete = GameObject.Find("Level_Complete");
		
		NGUITools.SetActive(Level_Complete, false);
	}

	void Update () {
	
	}

	/// <summary>
	/// A collision with the bounds shows the Level_Complete banner.
	/// </summary>
	void OnCollisionEnter2D(Collision2D coll)
	{
		if(coll.gameObject.tag == "Bounds")
		{
			NGUITools.SetActive(Level_Complete, true);
		}
	}
}
