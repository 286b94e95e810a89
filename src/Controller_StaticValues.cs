/*
 * Shared round state, held as static fields that the gameplay scripts, the example and the tests
 * all read and write directly, with no instance needed.
 */
using UnityEngine;

/// <summary>
/// Holds the round's shared values; its object carries the gameplay AudioSource.
/// </summary>
public class Controller_StaticValues : MonoBehaviour 
{
	public static int currentScore;
	public static int highScore;
	public static int currentMoney;
	public static int scorePromptValue;
	public static int timerPromptValue;
	public static int moneyPromptValue;
	public static bool showScorePrompt;
	public static bool showTimerPrompt;
	public static bool showMoneyPrompt;
	public static int currentLoadedScene;
	public static int currentGameState;
	/// <summary>
	/// The tests run waves 1 to 32, with 32 wrapping to 1; pick-up points are indexed by
	/// currentWave - 1.
	/// </summary>
	public static int currentWave;
	public static int switchToWave;
	public static int totalPickAvailable;
	public static int totalDropAvailable;
	public static int currentCustomerCount;
	public static int carGear;
	public static float carSpeed;
	public static float currentRound_TimeLimit;
	public static float currentTime;
}
