/*
 * Drives the gameplay HUD. Start hides ads through the Android activity's static context, marks
 * the scene and game state in Controller_StaticValues, and caches the NGUI widgets. Each frame,
 * Update shows and then clears any score, timer or money prompt raised in the shared static
 * fields. While the game state is 1, it also cycles customer waves, counts down the round timer
 * and refreshes the score, money, speed and gear readouts. Running out of time with a customer
 * aboard ends the game through Controller_GUIController.
 */
using UnityEngine;

public class Controller_Main : MonoBehaviour 
{
	/// <summary>
	/// Seconds of accumulated frame time between blanking frames of the round timer label.
	/// </summary>
	private float blinkTimeGap=1;
	private UILabel label_RoundTimer;
	private UILabel label_Money;
	private UILabel label_Score;
	private UISprite taxiMeter;
	private UILabel speedMeter;
	private UILabel gearMeter;
	private Vector3 carVelocity;
	private Vector3 carAngVelocity;
	private Controller_Message controllerMesg;
	/// <summary>
	/// Set in UpdateScore and never cleared in this class, so the high score message appears once
	/// until other code resets it.
	/// </summary>
	public static bool showHighScorePrompt=false;
	private float blinkTime;
	public GameObject scorePrompt;
	public GameObject timerPrompt;
	public GameObject moneyPrompt;
	public GameObject timeleft;
	public GameObject[] timerObjects;
	// Use this for initialization
	void Start () 
	{
		// Both Java handles sit in using blocks so they are disposed after the hideAds call.
		using(AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
		{
			using(AndroidJavaObject ctx = jc.GetStatic<AndroidJavaObject>("ctx"))
			{
				ctx.Call("hideAds",true);
			}
		}
		Controller_StaticValues.currentLoadedScene=3;
		Controller_StaticValues.currentGameState=99;
		// These hierarchy paths must match the scene exactly; a missing object makes Find return
		// null and the .transform access throw.
		label_RoundTimer=GameObject.Find("UI Root/GamePlay/Timer/Label").transform.GetComponent<UILabel>();
		label_Money=GameObject.Find("UI Root/GamePlay/Money/Label").transform.GetComponent<UILabel>();
		label_Score=GameObject.Find("UI Root/GamePlay/Score/Label").transform.GetComponent<UILabel>();
		controllerMesg=GameObject.Find("Controller_Message").transform.GetComponent<Controller_Message>();
		taxiMeter=GameObject.Find("UI Root/GamePlay/SpeedoMeter/meter/text").transform.GetComponent<UISprite>();
		speedMeter=GameObject.Find("UI Root/GamePlay/SpeedoMeter/meter_2/text").transform.GetComponent<UILabel>();
		gearMeter=GameObject.Find("UI Root/GamePlay/SpeedoMeter/meter_3/text").transform.GetComponent<UILabel>();
		GameObject.Find("Controller_StaticValues").audio.volume=0.05f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Prompts are handled in any game state; clearing the flag and value lets the next bonus
		// raise a new prompt.
		if(Controller_StaticValues.showScorePrompt==true)
		{
			scorePrompt.transform.FindChild("Label").transform.GetComponent<UILabel>().text="GOT "+Controller_StaticValues.scorePromptValue+" BONUS";
			scorePrompt.animation.Play("scorePromptAnim");
			Controller_StaticValues.scorePromptValue=0;
			Controller_StaticValues.showScorePrompt=false;
		}
		if(Controller_StaticValues.showTimerPrompt==true)
		{
			timerPrompt.transform.FindChild("Label").transform.GetComponent<UILabel>().text="GOT "+Controller_StaticValues.timerPromptValue+" SECONDS";
			timerPrompt.animation.Play("timerPromptAnim");
			Controller_StaticValues.timerPromptValue=0;
			Controller_StaticValues.showTimerPrompt=false;
		}
		if(Controller_StaticValues.showMoneyPrompt==true)
		{
			moneyPrompt.transform.FindChild("Label").transform.GetComponent<UILabel>().text="GOT "+Controller_StaticValues.moneyPromptValue+" $";
			moneyPrompt.animation.Play("moneyPromptAnim");
			Controller_StaticValues.moneyPromptValue=0;
			Controller_StaticValues.showMoneyPrompt=false;
		}
		if(Controller_StaticValues.currentGameState==1)
		{
			CheckIfHasCustomer();
			UpdateRoundTime();
			UpdateScore();
			UpdateMoney();
			UpdateSpeedMeter();
			UpdateGearMeter();
		}
	}
	private void UpdateSpeedMeter()
	{
		// The cast truncates, so 47.9 shows as "47 mph".
		int tempSpeed=(int)Controller_StaticValues.carSpeed;
		speedMeter.text=tempSpeed+" mph";
	}
	private void UpdateGearMeter()
	{
		// Gear values outside -1 to 5 fall through the switch and show "0".
		string gearText="0";
		switch(Controller_StaticValues.carGear)
		{
		case -1:gearText="R Gear";break;
		case 0:gearText="0 Gear";break;
		case 1:gearText="1st Gear";break;
		case 2:gearText="2nd Gear";break;
		case 3:gearText="3rd Gear";break;
		case 4:gearText="4th Gear";break;
		case 5:gearText="5th Gear";break;
		}
		gearMeter.text=gearText;
	}
	private void CheckIfHasCustomer()
	{
		// Adopting a new wave requests a pick-up point. When no pick-ups or drops remain, the wave
		// advances, and 32 wraps to 1. The request for that new wave therefore happens on the
		// following frame.
		if(Controller_StaticValues.currentWave!=Controller_StaticValues.switchToWave)
		{
			Controller_StaticValues.currentWave=Controller_StaticValues.switchToWave;
			GameObject.Find("Controller_PickDrop").transform.GetComponent<Controller_PickDrop>().GetPickUpPoint();
		}
		else if(Controller_StaticValues.totalPickAvailable==0 && Controller_StaticValues.totalDropAvailable==0)
		{
			Controller_StaticValues.switchToWave++;
			if(Controller_StaticValues.switchToWave>32)
				Controller_StaticValues.switchToWave=1;
		}
		if(Controller_StaticValues.currentCustomerCount<=0)
		{
			taxiMeter.spriteName="for_hire";
			// The timeleft object's active state records whether a customer was aboard last frame.
			// The limit resets to 60 only when that state flips.
			if(NGUITools.GetActive(timeleft))
			{
				Controller_StaticValues.currentRound_TimeLimit=60;
				NGUITools.SetActive(timeleft,false);
				for(int i=0;i<timerObjects.Length;i++)
				{
					NGUITools.SetActive(timerObjects[i],false);
				}
			}
		}
		else
		{
			taxiMeter.spriteName="booked";
			if(!NGUITools.GetActive(timeleft))
			{
				Controller_StaticValues.currentRound_TimeLimit=60;
				NGUITools.SetActive(timeleft,true);
				for(int i=0;i<timerObjects.Length;i++)
				{
					NGUITools.SetActive(timerObjects[i],true);
				}
			}
		}
	}
	private void UpdateRoundTime()
	{
		int tempTime=1;
		if(Controller_StaticValues.currentCustomerCount>0)
		{
			Controller_StaticValues.currentRound_TimeLimit=Controller_StaticValues.currentRound_TimeLimit-Time.deltaTime;
			tempTime=(int)Controller_StaticValues.currentRound_TimeLimit;
			// Because the limit is decremented before the cast, (int)59.98 is 59, so blinking
			// starts right after a reset to 60. The number shows while blinkTime accumulates, then
			// is blank for one frame once blinkTime reaches the gap.
			if(tempTime<60)
			{
				if(blinkTime>=blinkTimeGap)
				{
					blinkTime=0;
					label_RoundTimer.text=string.Empty;
				}
				else
				{
					blinkTime+=Time.deltaTime;
					label_RoundTimer.text=tempTime.ToString();
				}
			}
			else
			{
				blinkTime=0;
				label_RoundTimer.text=tempTime.ToString();
			}
			// Game over also needs currentTime above 10. Setting state 4 stops the per-frame block
			// in Update, so SetGameOver runs once.
			if(tempTime<=0 && Controller_StaticValues.currentTime>10)
			{
				Controller_StaticValues.currentGameState=4;
				GameObject.Find("UI Root").transform.GetComponent<Controller_GUIController>().SetGameOver();
			}
		}
	}
	private void UpdateScore()
	{
		label_Score.text=Controller_StaticValues.currentScore.ToString();
		// A score equal to the high score also counts, but a score of zero never does.
		if(Controller_StaticValues.currentScore>=Controller_StaticValues.highScore && Controller_StaticValues.currentScore>0)
		{
			Controller_StaticValues.highScore=Controller_StaticValues.currentScore;
			if(!showHighScorePrompt)
			{
				showHighScorePrompt=true;
				controllerMesg.ShowLowerMessage("You Made New High Score.");
			}
		}
	}
	private void UpdateMoney()
	{
		label_Money.text=Controller_StaticValues.currentMoney.ToString();
	}
}
