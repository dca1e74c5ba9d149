/*
 * Training mode. It shows a hint at start and has no win or loss rule.
 */
using System.Xml.Schema;
using UnityEngine;
public class TrainingType : AbstractType {
	
	
	public override void gameStart(){
		GameManager.showHint("Training");
	}
	
	public override void shotEvent(string info){
		
	}
}
