// Stand-in for NGUI, a paid Unity asset that no registry serves: the calls that the scripts make.
using UnityEngine;

public static class NGUITools
{
	/// <summary>Shows or hides the object; a null object (one the scene never had) is ignored.</summary>
	public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }
}

public class UILabel : MonoBehaviour { public string text; }

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public float fillAmount = 1;
}
