using UnityEngine;

/// <summary>
/// Counts the level's gameDuration in game time and tells GameManager once it is up. Levels
/// without a duration, and finished games, are not timed.
/// </summary>
public class GameTimerScript : MonoBehaviour {
	
	private TimerUtil timer;
	private bool timeIsUp;
	
	void Start () {
		timer = new TimerUtil();
	}
	
	void Update () {
		if(timeIsUp || GameManager.instance.isGameFinished || !GameManager.instance.isTimeTrackerNeeded()){
			return;
		}
		
		timer.startTimer(GameManager.instance.getCurrentLevel().gameDuration);
		
		if(timer.isTimeFinished()){
			timeIsUp = true;
			GameManager.instance.timerFinished();
		}
	}
}
