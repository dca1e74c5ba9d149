/*
 * Shop screen that pages through every sniper in Snipers by index, wrapping at both ends, and lets
 * the player buy the shown one with money. The armory and aids tabs hide the sniper page and its
 * model through Closed, and openSnipersPage just reopens the sniper page. current keeps its value
 * between openings.
 */
using System.Xml.Schema;
using UnityEngine;
public class MarketMenuScript : MonoBehaviour {
	
	private Snipers snipers;
	private int current; // current id
	private Sniper currentSniper;
	
	public UILabel title;
	public UILabel zoomType;
	public UILabel clipSize;
	public UILabel accuracy;
	
	public GameObject snipersPage;
	public GameObject armoryPage;
	public GameObject aidsPage;
	
	public GameObject buyButton;
	
	public GameObject boughtText;
	
	void Awake () {
		snipers = Snipers.instance;
	}
	
	public void Opened(){
		
		armoryPage.SetActive(false);
		aidsPage.SetActive(false);
		snipersPage.SetActive(true);
		
		currentSniper = snipers.getByIndex(current); // set first in array
		showSniper();
	}
	
	public void Closed(){

		currentSniper = snipers.getByIndex(current);
		currentSniper.gameObject.SetActive(false);
	}
	
	
	public void Next(){
		currentSniper.gameObject.SetActive(false);
		
		current++;
		
		currentSniper = snipers.getByIndex(current);
		
		// Past the last index getByIndex returns null, so the browser wraps to 0.
		if(currentSniper == null){
			current = 0;
			currentSniper = snipers.getByIndex(0);
		}
		
		showSniper();
	}
	
	public void Previous(){
		currentSniper.gameObject.SetActive(false);
		
		if(current > 0){
			current--;
		}else{
			current = snipers.getSnipers().Count - 1;
		}
		
		currentSniper = snipers.getByIndex(current);
		showSniper();
	}
	
	private void showSniper(){
		title.text = currentSniper.name + " - "+ currentSniper.price + "$";
		zoomType.text = "zoom: "+ currentSniper.zoomType;
		clipSize.text = "clip size: "+ currentSniper.clipSize;
		accuracy.text = "accuracy: "+ currentSniper.accuracyType;

		// A value of 1 means the sniper is bought, which swaps the buy button for the bought
		// label.
		if(currentSniper.getIsBought() == 1){
			buyButton.SetActive(false);
			boughtText.SetActive(true);
		}else{
			boughtText.SetActive(false);
			buyButton.SetActive(true);
		}

		currentSniper.gameObject.SetActive(true);
	}
	
	public void openArmoryPage(){
		
		aidsPage.SetActive(false);
		// Hides the shown sniper model before switching tab.
		Closed();
		snipersPage.SetActive(false);
		armoryPage.SetActive(true);
	}
	
	public void openAidsPage(){
		armoryPage.SetActive(false);
		Closed();
		snipersPage.SetActive(false);
		aidsPage.SetActive(true);
	}
	
	public void openSnipersPage(){
		Opened();
	}
	
	public void Buy(){
		int playerMoney = PlayerModel.instance.getMoney();
		
		// For example, 1000 money and a price of 800 leave 200 and mark the sniper as bought. With
		// less money nothing changes.
		if(playerMoney >= currentSniper.price){
			PlayerModel.instance.setMoney(playerMoney - currentSniper.price);
			currentSniper.setIsBought(1);
			buyButton.SetActive(false);
			boughtText.SetActive(true);
		}else{
			Debug.Log("not possible");
		}
	}
	
}
