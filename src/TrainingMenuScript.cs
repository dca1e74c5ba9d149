/*
 * Training setup screen that pages through every sniper with wrap-around and stores the shown one
 * in GameManager.selectedSniperID. When opened, it builds a new training Level and makes it
 * GameManager's current level.
 */
using System.Xml.Schema;
using UnityEngine;
public class TrainingMenuScript : MonoBehaviour {
	private Snipers snipers;
	private int current; // current id
	private Sniper currentSniper;
	
	public UILabel title;
	public UILabel zoomType;
	public UILabel clipSize;
	public UILabel accuracy;
	
	void Awake () {
		snipers = Snipers.instance;
	}
	
	public void Opened(){
		currentSniper = snipers.getByIndex(current); // set first in array
		showSniper();
		
		
		// goalType "training" makes GameManager.startGame create a TrainingType handler.
		Level level = new Level(1, "Training", "training", "training", "training");
		level.startPosition = new Vector3(42, 1, 0);
		level.startRotation = new Vector3(0, -90, 0);
		
		GameManager.instance.setCurrentLevel(level);
	}
	
	public void Closed(){

		currentSniper = snipers.getByIndex(current);
		currentSniper.gameObject.SetActive(false);
	}
	
	
	public void Next(){
		currentSniper.gameObject.SetActive(false);
		
		current++;
		
		currentSniper = snipers.getByIndex(current);
		
		// Past the last index getByIndex returns null, so the browser wraps to the first sniper.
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
			// Wraps from the first sniper to the last.
			current = snipers.getSnipers().Count - 1;
		}
		
		currentSniper = snipers.getByIndex(current);
		showSniper();
	}
	
	private void showSniper(){
		title.text = currentSniper.name;
		zoomType.text = "zoom: "+ currentSniper.zoomType;
		clipSize.text = "clip size: "+ currentSniper.clipSize;
		accuracy.text = "accuracy: "+ currentSniper.accuracyType;

		currentSniper.gameObject.SetActive(true);
		
		GameManager.instance.selectedSniperID = currentSniper.id;
	}
}
