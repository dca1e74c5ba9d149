/*
 * Survive mode. The match is won when the timer finishes, and shots are ignored.
 */
using System.Xml.Schema;
using UnityEngine;
public class SurviveType : AbstractType {
	public override void gameStart(){
		GameManager.showHint("You need to survive");
	}
	
	public override void timerFinished(){
		
		GameManager.instance.doWinAction();
		
	}
	
	public override void shotEvent(string info){
		
	}
}
