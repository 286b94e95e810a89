using UnityEngine;

/// <summary>
/// Switches the HUD panels on "UI Root".
/// </summary>
public class Controller_GUIController : MonoBehaviour 
{
	public GameObject gameOverPanel;

	public void SetGameOver()
	{
		NGUITools.SetActive(gameOverPanel,true);
	}
}
