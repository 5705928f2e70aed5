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
	/// The name OnTr is not a Unity message, so this method is never called by the engine.
	/// </summary>
	void OnTr(Collision2D coll)
	{
		if(coll.gameObject.tag == "Bounds")
		{
			NGUITools.SetActive(Level_Complete, true);
		}
	}
}
