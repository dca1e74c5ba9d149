/*
 * Lazily built singleton holding the six fixed business levels. Each level is keyed by name in
 * levels and by position in levelNameMap, so callers can look it up either way. It also tracks a
 * current level number stored under the PlayerPrefs key "Level". The constructor loads that
 * number, and increaseLevel and setLevel rewrite it.
 */
using System.Collections.Generic;
using System.Xml.Schema;
using UnityEngine;
public class BusinessLevels {
	
	private static BusinessLevels _instance;
	
	/// <summary>
	/// Keys are the display names. attachGameObject depends on scene objects having these same
	/// names.
	/// </summary>
	private Dictionary<string,Level> levels = new Dictionary<string,Level>();
	/// <summary>
	/// Maps each 0-based index to a name, filled in the same order as levels, so the indices run 0
	/// to 5.
	/// </summary>
	private Dictionary<int,string> levelNameMap = new Dictionary<int,string>();
	
	/// <summary>
	/// Static, so it holds whatever value setupCurrentLevel last read or wrote.
	/// </summary>
	private static int currentLevelID;
	
	private BusinessLevels (){
		
		// Loads or seeds the saved level number before the level list is built.
		setupCurrentLevel();
		
		Level businessLevel;
		string levelName;
		int idCounter = 0;
		
		levelName = "Business 1";
		// Each entry uses type "business" and goalType "attack", so GameManager.startGame gives it
		// an AttackType handler.
		businessLevel = new Level(idCounter, levelName, "business", "attack", "level1");
		businessLevel.price = 650;
		businessLevel.gameDuration = 90;
		businessLevel.possibleEarnings = "money";
		// Pay per kill. AttackType adds kills × 200 money when the timer ends, so 10 kills give
		// 2000.
		businessLevel.earningType = "kill";
		businessLevel.earningAmmount = 200;
		businessLevel.description = "Each kill will bring 200$ profit";
		businessLevel.lockDays = 1f;
		businessLevel.startPosition = new Vector3(29, 14.9f, -51.5f);
		businessLevel.startRotation = new Vector3(0, -107, 0);
		levelNameMap.Add(idCounter, levelName);
		levels.Add(levelName, businessLevel);
		
		idCounter++;
		levelName = "Business 2";
		businessLevel = new Level(idCounter, levelName, "business", "attack", "level1");
		businessLevel.price = 800;
		businessLevel.possibleEarnings = "money";
		// Pay per headshot. Headshots × 600 money are added when the timer ends.
		businessLevel.earningType = "headshot";
		businessLevel.earningAmmount = 600;
		businessLevel.lockDays = 1f;
		businessLevel.gameDuration = 150;
		businessLevel.description = "Each headshot will bring 600$ profit";
		businessLevel.startPosition = new Vector3(12.4f, 14, -51.5f);
		businessLevel.startRotation = new Vector3(0, -95, 0);
		levelNameMap.Add(idCounter, levelName);
		levels.Add(levelName, businessLevel);
		
		idCounter++;
		levelName = "Business 3";
		businessLevel = new Level(idCounter, levelName, "business", "attack", "level1");
		businessLevel.price = 600;
		businessLevel.possibleEarnings = "gold";
		// With earningType "win", AttackType runs checkWin on every kill and adds the gold once 50
		// kills are reached. If the timer ends first, this type falls through to the death action.
		businessLevel.earningType = "win";
		businessLevel.killsCount = 50;
		businessLevel.gameDuration = 300;
		businessLevel.lockDays = 0.5f;
		businessLevel.earningAmmount = 1;
		businessLevel.startPosition = new Vector3(-30.67f, 9.28f, -85.5f);
		businessLevel.startRotation = new Vector3(0, -4.7f, 0);
		
		businessLevel.description = "To earn gold you need to kill 50 enemies in 5 minutes";
		levelNameMap.Add(idCounter, levelName);
		levels.Add(levelName, businessLevel);
		
		idCounter++;
		levelName = "Business 4";
		businessLevel = new Level(idCounter, levelName, "business", "attack", "level1");
		businessLevel.price = 1200;
		businessLevel.gameDuration = 180;
		businessLevel.possibleEarnings = "money";
		businessLevel.earningType = "kill";
		businessLevel.earningAmmount = 270;
		businessLevel.description = "Each kill will bring 270$ profit";
		businessLevel.lockDays = 0.5f;
		businessLevel.startPosition = new Vector3(23.2f, 37.3f, -76.5f);
		businessLevel.startRotation = new Vector3(0, -45, 0);
		
		levelNameMap.Add(idCounter, levelName);
		levels.Add(levelName, businessLevel);
		
		idCounter++;
		levelName = "Business 5";
		businessLevel = new Level(idCounter, levelName, "business", "attack", "level1");
		businessLevel.price = 1700;
		businessLevel.gameDuration = 480;
		businessLevel.possibleEarnings = "money";
		businessLevel.earningType = "kill";
		businessLevel.earningAmmount = 300;
		businessLevel.description = "Each kill will bring 300$ profit";
		businessLevel.lockDays = 1f;
		businessLevel.startPosition = new Vector3(-21, 37.35f, 12.3f);
		businessLevel.startRotation = new Vector3(0, 165, 0);
		
		levelNameMap.Add(idCounter, levelName);
		levels.Add(levelName, businessLevel);
		
		idCounter++;
		levelName = "Business 6";
		businessLevel = new Level(idCounter, levelName, "business", "attack", "level1");
		businessLevel.price = 2000;
		businessLevel.possibleEarnings = "gold";
		// For headshotwin, each headshot updates menuBar and runs checkWin, which pays 5 gold at
		// the 15th headshot.
		businessLevel.earningType = "headshotwin";
		businessLevel.headshotsCount = 15;
		businessLevel.gameDuration = 420;
		businessLevel.lockDays = 0.5f;
		businessLevel.earningAmmount = 5;
		businessLevel.description = "To earn 5 gold you need to do 15 headshots in 7 minutes";
		businessLevel.startPosition = new Vector3(23.2f, 36.8f, -76.5f);
		businessLevel.startRotation = new Vector3(0, 0, 0);
		
		levelNameMap.Add(idCounter, levelName);
		levels.Add(levelName, businessLevel);
		
		idCounter++;
	}
	
	public static BusinessLevels instance {
        get {
            // Built on first access, so the constructor's PlayerPrefs read happens at that moment.
            if (_instance == null)
            {
                _instance = new BusinessLevels();
            }
            return _instance;
        }
    }
	
	public Dictionary<string,Level> getLevels(){
		return levels;
	}
	
	/// <summary>
	/// Links a scene object to the level of the same name. If no level has that name, TryGetValue
	/// leaves businessLevel null and the field assignment throws.
	/// </summary>
	public void attachGameObject(GameObject gameObject){
		Level businessLevel;
		levels.TryGetValue(gameObject.name, out businessLevel);
		businessLevel.gameObject = gameObject;
	}
	
	/// <summary>
	/// Resolves index to name, then name to level. Any index outside 0 to 5 returns null.
	/// </summary>
	public Level getByIndex(int index){
		
		string levelName;
		Level level;
		if (levelNameMap.TryGetValue(index, out levelName)){
			if(levels.TryGetValue(levelName, out level)){
				return level;
			}
		}
		
		return null;
	}
	public int getCurrentLevelID(){
		return currentLevelID;
	}
	
	/// <summary>
	/// On the first run, 1 is stored under "Level". Later runs read the saved value.
	/// </summary>
	public void setupCurrentLevel(){
		if(PlayerPrefs.HasKey("Level")){
			currentLevelID = PlayerPrefs.GetInt("Level");
		}else{
			currentLevelID = 1;
			PlayerPrefs.SetInt("Level", 1);
		}
	}
	
	/// <summary>
	/// Each change is written to PlayerPrefs straight away so it survives a restart.
	/// </summary>
	public void increaseLevel(){
		currentLevelID++;
		PlayerPrefs.SetInt("Level", currentLevelID);
	}
	
	public void setLevel(int id){
		currentLevelID = id;
		PlayerPrefs.SetInt("Level", currentLevelID);
	}
}
