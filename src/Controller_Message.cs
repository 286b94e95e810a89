using UnityEngine;

/// <summary>
/// Shows messages on the HUD.
/// </summary>
public class Controller_Message : MonoBehaviour 
{
	public UILabel lowerMessage;

	public void ShowLowerMessage(string message)
	{
		lowerMessage.text=message;
	}
}
