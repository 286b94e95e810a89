using UnityEngine;

/// <summary>
/// Places the pickup point of each wave; waves run 1 to 32.
/// </summary>
public class Controller_PickDrop : MonoBehaviour 
{
	public GameObject[] pickUpPoints;

	public void GetPickUpPoint()
	{
		NGUITools.SetActive(pickUpPoints[Controller_StaticValues.currentWave-1],true);
		Controller_StaticValues.totalPickAvailable++;
	}
}
