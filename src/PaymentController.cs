/*
 * Shop item configured through its public fields. Pay charges money and gold only if the player
 * has enough of both, then adds the aids and armor amounts. For example, money 100 and armory 2
 * buys two armor for 100 money.
 */
using System.Xml.Schema;
using UnityEngine;
public class PaymentController : MonoBehaviour {
	
	public int money;
	public int gold;
	public int armory;
	public int aids;
	
	public void Pay(){
		int playerMoney = PlayerModel.instance.getMoney();
		int playerGold = PlayerModel.instance.getGold();
		
		if(playerGold >= gold && playerMoney >= money){
			if(money > 0){
				PlayerModel.instance.setMoney(playerMoney - money);
			}
			
			if(gold > 0){
				PlayerModel.instance.setGold(playerGold - gold);
			}
			
			if(aids > 0){
				PlayerModel.instance.setAids(PlayerModel.instance.getAids() + aids);
			}
			
			if(armory > 0){
				PlayerModel.instance.setArmory(PlayerModel.instance.getArmory() + armory);
			}
		}else{
			Debug.Log("not possible");
		}
	}
}
