/*
 * Waves mode. Each wave ends when the live enemy count returns to 0, and the match is won after
 * the last wave.
 */
using System.Xml.Schema;
using UnityEngine;
public class WavesType : AbstractType {
	
	public override void gameStart(){
		GameManager.showHint("Wave 1");
		currentWave = 1;
	}
	
	public override void checkWin(){
		
	}
	
	public override void addCurrentWaveEnemyCount(int ammount){
		// ammount may be positive or negative, adding spawned enemies or removing killed ones.
		currentWaveEnemyCount += ammount;
		
		if(currentWaveEnemyCount == 0){
			currentWave ++;
			// For example, with wavesCount 3, the count reaching 0 during wave 3 makes currentWave
			// 4 and wins the match.
			if(currentWave > GameManager.instance.getCurrentLevel().wavesCount){
				GameManager.instance.doWinAction();
			}else{
				GameManager.showHint("Wave " + currentWave);
			}
		}
	}
}
