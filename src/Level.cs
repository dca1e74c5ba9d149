/*
 * Plain data record for one playable level. The constructor sets the identity and mode fields, and
 * callers such as BusinessLevels and TrainingMenuScript fill in the rest afterwards.
 */
using System.Xml.Schema;
using UnityEngine;
public class Level {
	public int id;
	public string name;
	public string type;
	public string goalType; // survive, run, waves, attack, training
	public string scene;
	
	public Vector3 startPosition;
	public Vector3 startRotation;
	
	public string description;
	
	public int price;
	
	public GameObject gameObject;
		
	/// <summary>
	/// Win targets read by AttackType. A value of 0 turns that check off.
	/// </summary>
	public int killsCount;
	public int headshotsCount;
	public int wavesCount;
	
	public float gameDuration;
	public int moneyBonus;
	
	public bool disableSitDown;
	
	public string possibleEarnings;
	
	public string earningType;
	public int earningAmmount;
	
	public float lockDays;
	
	public Level (int id, string name, string type, string goalType, string scene){
		this.id = id;
		this.name = name;
		this.type = type;
		this.goalType = goalType;
		this.scene = scene;
	}
	
}
