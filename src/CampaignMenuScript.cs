/*
 * Drives the campaign mission browser. It steps an index through Levels.instance, wrapping at both
 * ends, and showLevel fills the labels and icon and decides whether the mission can be played. A
 * mission is unlocked when its index is at most PlayerModel's achieved level. Only unlocked
 * missions are passed to GameManager as the current level, so GameManager keeps the last unlocked
 * mission shown.
 */
using System.Xml.Schema;
using UnityEngine;
public class CampaignMenuScript : MonoBehaviour {

	private Levels levels;
	int currentLevelID;
	Level currentLevel;

	public UILabel title;
	public UILabel description;
	public UILabel goalType;
	public GameObject lockObject;


	public GameObject lockedButton;
	public GameObject playButton;

	public GameObject runLevelIcon;
	public GameObject surviveLevelIcon;
	public GameObject attackLevelIcon;
	public GameObject wavesLevelIcon;
	
	// Use this for initialization
	void Awake () {
		
		levels = Levels.instance;
	}
	
	/// <summary>
	/// Starts at the player's achieved level, so the first mission shown is the furthest one
	/// unlocked, or the last mission once all are won.
	/// </summary>
	public void Opened(){
		// For example, achieved level 7 with 5 missions gives index 4.
		currentLevelID = System.Math.Min(PlayerModel.instance.getAchievedLevel(), levels.getLevels().Count - 1);
		currentLevel = levels.getByIndex(currentLevelID);
		showLevel();
	}
	
	public void Closed(){

		currentLevel = levels.getByIndex(currentLevelID);
	}
	
	
	public void Next(){
		// Past the last index getByIndex returns null, which wraps the browser back to 0.
		currentLevelID++;
		currentLevel = levels.getByIndex(currentLevelID);
		
		if(currentLevel == null){
			currentLevelID = 0;
			currentLevel = levels.getByIndex(0);
		}
		
		showLevel();
	}
	
	public void Previous(){
		
		if(currentLevelID > 0){
			currentLevelID--;
		}else{
			// Wraps from the first mission to the last.
			currentLevelID = levels.getLevels().Count - 1;
		}
		
		currentLevel = levels.getByIndex(currentLevelID);
		showLevel();
	}
	
	private void showLevel(){
		// For example, achieved level 3 unlocks indices 0 to 3 and locks the rest.
		if(PlayerModel.instance.getAchievedLevel() >= currentLevelID){
			lockObject.SetActive(false);
			lockedButton.SetActive(false);
			playButton.SetActive(true);
			GameManager.instance.setCurrentLevel("mission", currentLevelID);
		}else{
			lockObject.SetActive(true);
			lockedButton.SetActive(true);
			playButton.SetActive(false);
		}
		
		showLevelIcon();
		
		title.text = currentLevel.name;
		goalType.text = currentLevel.goalType;
		description.text = currentLevel.description;
	}
	
	
	private void showLevelIcon(){
		hideLevelIcons();
		// Any goal type other than survive, run or waves shows the attack icon.
		if (currentLevel.goalType == "survive"){
			surviveLevelIcon.SetActive(true);      
		}else if (currentLevel.goalType == "run"){
			runLevelIcon.SetActive(true);
		}else if (currentLevel.goalType == "waves"){
			wavesLevelIcon.SetActive(true);
		}else{
			attackLevelIcon.SetActive(true);
		}
	}
	
	private void hideLevelIcons(){
		runLevelIcon.gameObject.SetActive(false);
		surviveLevelIcon.gameObject.SetActive(false);
		attackLevelIcon.gameObject.SetActive(false);
		wavesLevelIcon.gameObject.SetActive(false);
	}
}
