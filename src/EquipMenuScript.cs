/*
 * Pre-match weapon screen that pages only through the snipers the player has bought, with
 * wrap-around. The shown sniper's id is stored in GameManager.selectedSniperID. Opened reloads
 * boughtSniperNames from Snipers each time. Update hides the start button while the selected
 * sniper has no ammo. Buy adds ammoPackageAmmount rounds for ammoPrice money, and addArmor spends
 * one armor for the coming match.
 */
using System.Collections.Generic;
using System.Xml.Schema;
using System.Linq;
using UnityEngine;
public class EquipMenuScript : MonoBehaviour {
	
	private Snipers snipers;
	private int current; // current id from 0 !!!
	private Sniper currentSniper;
	
	/// <summary>
	/// Index-to-name map of bought snipers. All reads go through getBoughtSniperNameByIndex.
	/// </summary>
	Dictionary<int, string> boughtSniperNames;
	
	public UILabel title;
	public UILabel zoomType;
	public UILabel clipSize;
	public UILabel accuracy;
	public UILabel messageText;
	public UILabel ammoAmmount;
	public UILabel ammoPrice;
	
	public int ammoPackageAmmount;
	
	public GameObject startButton;
	
	public GameObject addArmorButton;
	public GameObject armorAdded;
	
	void Awake () {
		snipers = Snipers.instance;
	}
	
	void Start(){
		
		if(PlayerModel.instance.getArmory() <= 0){
			addArmorButton.SetActive(false);
		}
		
	}
	
	void Update(){
		
		// Null between Closed and the next Opened, so Update does nothing while the screen is
		// closed.
		if(currentSniper == null){
			return;
		}
		
		if(currentSniper.getAmmoCount() < 1){
			startButton.SetActive(false);
			messageText.text = "You have no ammo, please add to start game";
		}else{
			startButton.SetActive(true);
			messageText.text = "Select a weapon and start";
		}
		
		ammoAmmount.text = "Ammo: "+ currentSniper.getAmmoCount();
	}
	
	public void Opened(){
		
		boughtSniperNames = snipers.getBoughtSniperNames() ;
		// current keeps its value between openings, so the last selected sniper is shown again.
		currentSniper = snipers.find(getBoughtSniperNameByIndex(current)); // set first in array
		showSniper();
		
		// The armor choice is cleared every time the screen opens.
		GameManager.instance.hasArmor = false;
		addArmorButton.SetActive(PlayerModel.instance.getArmory() > 0);
		armorAdded.SetActive(false);
	}
	
	public void Closed(){
		
		Debug.Log(current);
		// Looks the sniper up again from current before hiding its model.
		currentSniper = snipers.find(getBoughtSniperNameByIndex(current));
		currentSniper.gameObject.SetActive(false);
		currentSniper = null;
	}
	
	
	public void Next(){
		currentSniper.gameObject.SetActive(false);
		
		current++;
		
		string nextSniperName = getBoughtSniperNameByIndex(current);
		
		// Past the last bought sniper the lookup returns null, so the index wraps to 0.
		if(nextSniperName == null){
			current = 0;
			currentSniper = snipers.find(getBoughtSniperNameByIndex(current));
		}else{
			currentSniper = snipers.find(nextSniperName);
		}
		
		showSniper();
	}
	
	public void Previous(){
		currentSniper.gameObject.SetActive(false);
		
		if(current > 0){
			current--;
		}else{
			// Wraps from the first bought sniper to the last.
			current = boughtSniperNames.Count - 1;
		}
		
		currentSniper = snipers.find(getBoughtSniperNameByIndex(current));
		
		showSniper();
	}
	
	private void showSniper(){
		title.text = currentSniper.name + " - "+ currentSniper.price + '$';
		zoomType.text = "zoom: "+ currentSniper.zoomType;
		clipSize.text = "clip size: "+ currentSniper.clipSize;
		accuracy.text = "accuracy: "+ currentSniper.accuracyType;
		ammoPrice.text = "Price: "+ currentSniper.ammoPrice;

		currentSniper.gameObject.SetActive(true);
		
		GameManager.instance.selectedSniperID = currentSniper.id;
	}
	
	public void Buy(){
		int playerMoney = PlayerModel.instance.getMoney();
		
		// For example, 500 money and an ammoPrice of 300 leave 200 and add ammoPackageAmmount
		// rounds. With less money nothing changes.
		if(playerMoney >= currentSniper.ammoPrice){
			PlayerModel.instance.setMoney(playerMoney - currentSniper.ammoPrice);
			currentSniper.setAmmoCount(currentSniper.getAmmoCount() + ammoPackageAmmount);
		}else{
			Debug.Log("not possible");
		}
	}
	
	/// <summary>
	/// Returns null when the index has no entry, because TryGetValue leaves the out value at its
	/// default.
	/// </summary>
	private string getBoughtSniperNameByIndex(int boughtIndex){
	
		string returnedValue;
		boughtSniperNames.TryGetValue(boughtIndex, out returnedValue);
		return returnedValue;
		
	}
	
	/// <summary>
	/// Uses one armor from stock. Hiding the button limits this to once per opening, and Start and
	/// Opened hide it when the stock is 0 or less.
	/// </summary>
	public void addArmor(){
		PlayerModel.instance.setArmory(PlayerModel.instance.getArmory() - 1);
		
		addArmorButton.SetActive(false);
		armorAdded.SetActive(true);
		
		GameManager.instance.hasArmor = true;
	}
	
}
