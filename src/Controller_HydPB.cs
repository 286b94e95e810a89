/*
 * Awards a one-time bonus when an object named "Car" hits this object: 20 points if this object is
 * named "hydrant", 30 if it is "PB_upper", and 10 for any other name. The points go to the shared
 * score, and the shared prompt fields are set for Controller_Main to display.
 */
using UnityEngine;

public class Controller_HydPB : MonoBehaviour 
{
	private bool canScore=true;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if(collision.transform.name=="Car")
		{
			if(this.transform.name=="hydrant" && canScore)
			{
				canScore=false;
				Controller_StaticValues.currentScore+=20;
				// If a prompt is already pending, it is left unchanged, so these points are scored
				// but not announced.
				if(!Controller_StaticValues.showScorePrompt)
				{
					Controller_StaticValues.scorePromptValue=20;
					Controller_StaticValues.showScorePrompt=true;
				}
			}
			else if(this.transform.name=="PB_upper" && canScore)
			{
				canScore=false;
				Controller_StaticValues.currentScore+=30;
				if(!Controller_StaticValues.showScorePrompt)
				{
					Controller_StaticValues.scorePromptValue=30;
					Controller_StaticValues.showScorePrompt=true;
				}
			}
			else if( canScore)
			{
				canScore=false;
				Controller_StaticValues.currentScore+=10;
				if(!Controller_StaticValues.showScorePrompt)
				{
					Controller_StaticValues.scorePromptValue=10;
					Controller_StaticValues.showScorePrompt=true;
				}
			}
		}
	}
}
