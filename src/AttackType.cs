/*
 * Runs attack-mode rules. gameStart copies the kill and headshot targets from GameManager's
 * current level and shows the player's menuBar. addKill and shotEvent advance the counters, update
 * menuBar and may call checkWin. timerFinished settles pay-per-kill and pay-per-headshot levels
 * when time runs out. Business levels are paid into PlayerModel either when a target is met
 * (checkWin) or at timer end, depending on earningType. addKill and shotEvent write to menuBar, so
 * gameStart must run before them.
 */
using System.Xml.Schema;
using UnityEngine;
public class AttackType : AbstractType {
	
	/// <summary>
	/// Kills so far in this match. The inherited killsCount holds the target.
	/// </summary>
	public int currentKillsCount;
	private int currentheadshotsCount;
	
	private TextMesh menuBar;
	
	public override void gameStart(){
		currentKillsCount = 0;
		currentheadshotsCount = 0;
		
		// A target of 0 turns off the matching check in checkWin, since both tests require the
		// target to be above 0.
		killsCount = GameManager.instance.getCurrentLevel().killsCount;
		headshotsCount = GameManager.instance.getCurrentLevel().headshotsCount;
		
		
		// gameStart needs a scene object with exactly this name that carries a PlayerScript.
		GameObject playerGameObject = GameObject.Find("AdvancedPlayerMobile");
		menuBar = playerGameObject.GetComponent<PlayerScript>().menuBar;

		menuBar.gameObject.SetActive(true);
		
		GameManager.showHint(GameManager.instance.getCurrentLevel().description);
	}
	
	
	public override void checkWin(){
		Debug.Log(killsCount);
		// Kill target met. For example, Business 3 (killsCount 50, gold, earningAmmount 1) adds 1
		// gold on the 50th kill.
		if(currentKillsCount >= killsCount && killsCount > 0){
			
			// Only business levels pay here. possibleEarnings picks which PlayerModel balance gets
			// the flat earningAmmount.
			if(GameManager.instance.getCurrentLevel().type == "business"){
				if(GameManager.instance.getCurrentLevel().possibleEarnings == "gold"){
					PlayerModel.instance.setGold(PlayerModel.instance.getGold() + GameManager.instance.getCurrentLevel().earningAmmount);
				}
				if(GameManager.instance.getCurrentLevel().possibleEarnings == "money"){
					PlayerModel.instance.setMoney(PlayerModel.instance.getMoney() + GameManager.instance.getCurrentLevel().earningAmmount);
				}
				if(GameManager.instance.getCurrentLevel().possibleEarnings == "armor"){
					PlayerModel.instance.setArmory(PlayerModel.instance.getArmory() + GameManager.instance.getCurrentLevel().earningAmmount);
				}
				if(GameManager.instance.getCurrentLevel().possibleEarnings == "aids"){
					PlayerModel.instance.setAids(PlayerModel.instance.getAids() + GameManager.instance.getCurrentLevel().earningAmmount);
				}
			}
			
			GameManager.instance.doWinAction();
		}
		
		// Headshot target met. For example, Business 6 (headshotsCount 15, gold, earningAmmount 5)
		// adds 5 gold on the 15th headshot.
		if(currentheadshotsCount >= headshotsCount && headshotsCount > 0){
			
			if(GameManager.instance.getCurrentLevel().type == "business"){
				if(GameManager.instance.getCurrentLevel().possibleEarnings == "gold"){
					Debug.Log(GameManager.instance.getCurrentLevel().earningAmmount + " + " + PlayerModel.instance.getGold());
					PlayerModel.instance.setGold(PlayerModel.instance.getGold() + GameManager.instance.getCurrentLevel().earningAmmount);
				}
				if(GameManager.instance.getCurrentLevel().possibleEarnings == "money"){
					PlayerModel.instance.setMoney(PlayerModel.instance.getMoney() + GameManager.instance.getCurrentLevel().earningAmmount);
				}
				if(GameManager.instance.getCurrentLevel().possibleEarnings == "armor"){
					PlayerModel.instance.setArmory(PlayerModel.instance.getArmory() + GameManager.instance.getCurrentLevel().earningAmmount);
				}
				if(GameManager.instance.getCurrentLevel().possibleEarnings == "aids"){
					PlayerModel.instance.setAids(PlayerModel.instance.getAids() + GameManager.instance.getCurrentLevel().earningAmmount);
				}
			}
			
			GameManager.instance.doWinAction();
		}
	}
	
	public override void addKill(){
		currentKillsCount++;
		
		// Pay-per-kill business levels only show a running total here, for example 3 kills × 200
		// gives "600$". The money itself is added in timerFinished. Headshot-based earning types
		// ignore kills.
		if(GameManager.instance.getCurrentLevel().type == "business"){
			
			if(GameManager.instance.getCurrentLevel().earningType == "kill"){
				if(GameManager.instance.getCurrentLevel().possibleEarnings == "money"){
					menuBar.text = (currentKillsCount * GameManager.instance.getCurrentLevel().earningAmmount) + "$";
				}
				if(GameManager.instance.getCurrentLevel().possibleEarnings == "gold"){
					menuBar.text = (currentKillsCount * GameManager.instance.getCurrentLevel().earningAmmount).ToString();
				}
			}else if (GameManager.instance.getCurrentLevel().earningType == "headshot"){
				
			}else if (GameManager.instance.getCurrentLevel().earningType == "headshotwin"){
				
			}else{
				// Any other earning type, such as "win", shows the kill count and tests the kill
				// target.
				menuBar.text = currentKillsCount.ToString();
				checkWin();
			}
			
		}else{
			// Non-business levels go straight to the kill target check.
			menuBar.text = currentKillsCount.ToString();
			checkWin();
		}
	}
	
	/// <summary>
	/// Kill and headshot earnings are paid as count × earningAmmount, in gold where possibleEarnings
	/// is gold and as money otherwise, and the level is won. Any other earning type, including
	/// non-business levels, means the target was missed, so the player dies.
	/// </summary>
	public override void timerFinished(){
		
		if(GameManager.instance.getCurrentLevel().earningType == "kill"){
			if(GameManager.instance.getCurrentLevel().possibleEarnings == "gold"){
				PlayerModel.instance.setGold(PlayerModel.instance.getGold() + currentKillsCount * GameManager.instance.getCurrentLevel().earningAmmount);
			}else{
				PlayerModel.instance.addMoney(currentKillsCount * GameManager.instance.getCurrentLevel().earningAmmount);
			}

			GameManager.instance.doWinAction();
		}else if(GameManager.instance.getCurrentLevel().earningType == "headshot"){
			if(GameManager.instance.getCurrentLevel().possibleEarnings == "gold"){
				PlayerModel.instance.setGold(PlayerModel.instance.getGold() + currentheadshotsCount * GameManager.instance.getCurrentLevel().earningAmmount);
			}else{
				PlayerModel.instance.addMoney(currentheadshotsCount * GameManager.instance.getCurrentLevel().earningAmmount);
			}
			GameManager.instance.doWinAction();
		}else{
			GameManager.instance.doDeathAction();
		}
	}
	
	public override void shotEvent(string info){
		Debug.Log(info);
		// Only the string "head" counts. Any other shot info is only logged.
		if(info == "head"){
			currentheadshotsCount++;
			
			if(GameManager.instance.getCurrentLevel().type == "business"){
				// Pay per headshot. For example, 4 headshots × 600 shows "2400$". The money is
				// added in timerFinished.
				if(GameManager.instance.getCurrentLevel().earningType == "headshot"){
					if(GameManager.instance.getCurrentLevel().possibleEarnings == "money"){
						menuBar.text = (currentheadshotsCount * GameManager.instance.getCurrentLevel().earningAmmount) + "$";
					}
					if(GameManager.instance.getCurrentLevel().possibleEarnings == "gold"){
						menuBar.text = (currentheadshotsCount * GameManager.instance.getCurrentLevel().earningAmmount).ToString();
					}
				}else if (GameManager.instance.getCurrentLevel().earningType == "headshotwin"){
					menuBar.text = currentheadshotsCount.ToString();
					checkWin();
				}
			}
			
		}
	}
}
