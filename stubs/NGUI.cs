// Stand-in for the NGUI HUD library: the label, sprite and active-state calls the scripts make.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

public static class NGUITools
{
	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }
	public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}
