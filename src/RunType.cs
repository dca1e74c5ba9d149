/*
 * Run mode. Reaching the tracked position loses the match, outlasting the timer wins it, and shots
 * are ignored.
 */
using System.Xml.Schema;
using UnityEngine;
public class RunType : AbstractType {
	
	public override void gameStart(){
		GameManager.showHint(GameManager.instance.getCurrentLevel().description);
	}
	
	 public override void enterPositionEvent(){
		
		GameManager.instance.doDeathAction();
		
	}
	
	public override void timerFinished(){
		
		GameManager.instance.doWinAction();
		
	}
	
	public override void shotEvent(string info){
		
	}
}
