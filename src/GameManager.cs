/*
 * Singleton that holds the selected level and match state and routes gameplay events to the active
 * mode handler. startGame picks a handler by the level's goalType and stores it in the static
 * gameTypeHandler. addKill, addShot, timerFinished, addCurrentWaveEnemyCount and
 * enterPositionEvent all depend on startGame having run first. doWinAction and doDeathAction mark
 * the match finished and open the matching menu on the RootUI object.
 */
using System.Xml.Schema;
using UnityEngine;
public class GameManager {
	private static GameManager _instance;
	
	private Level currentLevel;
	
	/// <summary>
	/// Set by startGame. showHint reads it, so hints can only be shown after startGame has run.
	/// </summary>
	private static vp_FPPlayerEventHandler playerEventHandler;
	
	public static AbstractType gameTypeHandler;
	public int selectedSniperID;
	public bool hasArmor;
	public bool isGameFinished;
	
	/// <summary>
	/// Index used by getCurrentLevel when no level has been set. 5 resolves to Business 6.
	/// </summary>
	public int defaultLevel = 5;
	
	public static GameManager instance {
        get {
            if (_instance == null)
            {
                _instance = new GameManager();
            }
            return _instance;
        }
    }
	
	public void setupCounter(){
		isGameFinished = false;
	}
	
	public static void startGame(vp_FPPlayerEventHandler vp_FPPlayerEventHandler){
		playerEventHandler = vp_FPPlayerEventHandler;
		
	
		// Business levels are marked as used in PlayerModel every time one starts.
		if(instance.getCurrentLevel().type == "business"){
			PlayerModel.instance.setBusinessTicketUsed(instance.currentLevel);
		}
		
		// A goalType outside these five creates no new handler and leaves gameTypeHandler as it
		// was.
		if(instance.currentLevel.goalType == "waves"){
			gameTypeHandler = new WavesType();
			gameTypeHandler.gameStart();
		}else if (instance.currentLevel.goalType == "survive"){
			gameTypeHandler = new SurviveType();
			gameTypeHandler.gameStart();
		}else if (instance.currentLevel.goalType == "run"){
			gameTypeHandler = new RunType();
			gameTypeHandler.gameStart();
		}else if (instance.currentLevel.goalType == "attack"){
			gameTypeHandler = new AttackType();
			gameTypeHandler.gameStart();
		}else if (instance.currentLevel.goalType == "training"){
			gameTypeHandler = new TrainingType();
			gameTypeHandler.gameStart();
		}
		
	}
	
	public void addKill(){
		gameTypeHandler.addKill();
	}
	
	public void addShot(string info){
		// A headshot plays a shout before the handler receives the shot.
		if(info == "head"){
			SoundEffects.instance.playSound(SoundEffects.instance.headShotShout);
		}
		
		gameTypeHandler.shotEvent(info);
	}

	public void timerFinished(){
		gameTypeHandler.timerFinished();
	}
	
	public void addCurrentWaveEnemyCount(int ammount){
		gameTypeHandler.addCurrentWaveEnemyCount(ammount);
	}

	public void enterPositionEvent(){
		gameTypeHandler.enterPositionEvent();
	}

	public void ammoFinished(){
		showHint("no ammo");
	}
	
	public void doWinAction(){
		
		isGameFinished = true;
		
		// Progress only moves forward, and only for non-business levels. For example, winning
		// level id 2 at achieved level 2 sets it to 3 and pays moneyBonus. Replaying an earlier
		// level changes neither.
		if(PlayerModel.instance.getAchievedLevel() <= currentLevel.id && currentLevel.type != "business" ){
			PlayerModel.instance.setAchievedLevel(currentLevel.id + 1);
			
			if(currentLevel.moneyBonus > 0){
				PlayerModel.instance.addMoney(currentLevel.moneyBonus);
			}
		}

		GameObject rootGameObject = GameObject.Find("RootUI");
		rootGameObject.GetComponent<vp_UFPSMobileDemo>().openWinMenu();
	}
	
	public void doDeathAction(){
		
		isGameFinished = true;
		
		GameObject rootGameObject = GameObject.Find("RootUI");
		rootGameObject.GetComponent<vp_UFPSMobileDemo>().openDeathMenu();
		
	}

	public static void showHint(string hint){
		playerEventHandler.HUDText.Send(hint);
	}
	
	public bool isTimeTrackerNeeded (){
		// A gameDuration of 0 means the level has no timer.
		if(instance.getCurrentLevel().gameDuration == 0){
			return false;
		}
		return true;
	}
	
	public void setCurrentLevel(string type, int id){
		
		// Any type other than "business" reads from the campaign Levels list.
		if(type == "business"){
			currentLevel = BusinessLevels.instance.getByIndex(id);
		}else{
			currentLevel = Levels.instance.getByIndex(id);
		}
	}
	
	public void setCurrentLevel(Level level){
		currentLevel = level;
	}
	
	public Level getCurrentLevel(){
		// Falls back to business level index defaultLevel when nothing has been set.
		if(currentLevel == null){
			currentLevel = BusinessLevels.instance.getByIndex(defaultLevel);
		}
		return currentLevel;
	}
}
