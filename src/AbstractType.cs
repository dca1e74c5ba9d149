/*
 * Base for game-mode handlers. GameManager keeps one instance in gameTypeHandler and forwards
 * kill, shot, timer, wave-count and position events to these virtual methods, which do nothing
 * unless overridden.
 */
using System.Xml.Schema;
using UnityEngine;
public abstract class AbstractType  {
	
	public int killsCount;
	public int headshotsCount;
	public int currentWave;
	public float surviveTime;
	
	protected int currentWaveEnemyCount;
	
	
	public virtual void gameStart(){}
	public virtual void checkWin(){}
	public virtual void addKill(){}
	public virtual void addCurrentWaveEnemyCount(int ammount){}
	public virtual void timerFinished(){}
	public virtual void enterPositionEvent(){}
	public virtual void shotEvent(string info){}
	
}
