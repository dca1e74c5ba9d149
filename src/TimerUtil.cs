using UnityEngine;

/// <summary>
/// One period of game time (Time.time), so a paused game stops it. startTimer starts a period only
/// when none runs, and isTimeFinished ends the period once it is over.
/// </summary>
public class TimerUtil {
	
	private bool isRunning;
	private float endTime;
	
	/// <summary>
	/// Returns true when it starts a period, false while one is already running.
	/// </summary>
	public bool startTimer(float period){
		if(isRunning){
			return false;
		}
		
		isRunning = true;
		endTime = Time.time + period;
		return true;
	}
	
	/// <summary>
	/// True once the period is over; the period then ends, so the next startTimer starts a new one.
	/// </summary>
	public bool isTimeFinished(){
		if(isRunning && Time.time >= endTime){
			isRunning = false;
			return true;
		}
		return false;
	}
	
	public void reset(){
		isRunning = false;
	}
	
	/// <summary>
	/// 90 seconds give "1:30"; hours are shown when there are any, so 3725 gives "1:02:05".
	/// </summary>
	public static string timeToString(float seconds){
		int total = (int)seconds;
		int hours = total / 3600;
		int minutes = total / 60 % 60;
		
		if(hours > 0){
			return hours + ":" + minutes.ToString("00") + ":" + (total % 60).ToString("00");
		}
		return minutes + ":" + (total % 60).ToString("00");
	}
}
