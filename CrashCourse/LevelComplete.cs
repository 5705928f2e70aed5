/*
 * Ends the level when this object's 2D trigger meets a collider tagged Bounds, but only while the
 * static is_live flag is set, by calling GameComplete.Level_Complete.
 */
using UnityEngine;

public class LevelComplete : MonoBehaviour 
{
	private GameObject MyCar;
	public static bool is_live=false;

	GameComplete gamecomplete = new GameComplete();

	void Start () 
	{
		MyCar=GameObject.FindGameObjectWithTag("Car");
		
	}
	
	void Update () 
	{
	
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Bounds")
		{
			if(is_live)
			{
				GameObject.Find("GameComplete").transform.GetComponent<GameComplete>().Level_Complete();							
			}
		}
	}

}
