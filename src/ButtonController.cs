/*
 * Keeps a page history indexed by depth. open with history increments historyIndex and writes the
 * page there, overwriting an existing entry at that depth. back steps the index down and reopens
 * that page without recording it. Every button first calls closeAll, which hides all menus and
 * snipers and sends Closed only to menus that were active, and then open activates the target page
 * and sends Opened.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * Controls menu buttons and window opening.  
 */
public class ButtonController : MonoBehaviour
{
	public GameObject mainMenu;
	public GameObject menuEnemy;
	public GameObject menuSnipers;
	public GameObject campaignMenu;
	public GameObject businessMenu;
	public GameObject trainingMenu;
	public GameObject marketMenu;
	public GameObject equipMenu;
	public GameObject loadingMenu;
    
    private bool interstitialShowed;

	private int historyIndex;
	private Dictionary<int, string> pageHistory = new Dictionary<int, string>();

    void Awake() {
        // Resets the time scale to normal whenever this menu loads.
        Time.timeScale = 1;
    }

	// Use this for initialization
	void Start () {
		open("home", true);
	}
	
	// Update is called once per frame
	void Update () {
	    // Runs once per controller. On the first launch the allow_ads key is missing, so GetInt
	    // returns 0: the ad is skipped and the key is set to 1. Later launches show the
	    // interstitial.
	    if (!interstitialShowed) {
	        if(PlayerPrefs.GetInt("allow_ads") == 0) { 
	            PlayerPrefs.SetInt("allow_ads", 1);
	        } else {
	            NativeScript.loadAndShowInterstitial();
	        }
	        
	        interstitialShowed = true;
	    }
	}
	
    /**
    * Sent by buttons.
    */    
    public void campaignButtonClick () {
        closeAll();
        open("campaign", true);
    }
    
    /**
    * Sent by buttons.
    */     
    public void businessButtonClick () {
        closeAll();
        open("business", true);
    }
    
    /**
    * Sent by buttons.
    */          
    public void trainingButtonClick () {
        closeAll();
        open("training", true);
    }    
    
    /**
    * Sent by buttons.
    */          
    public void marketsButtonClick () {
        closeAll();
        open("market", true);
    }
    
    /**
    * Sent by buttons.
    */          
    public void equipButtonClick () {
        closeAll();
        open("equip", true);
    }
    
    /**
    * Sent by buttons.
    */          
    public void startButtonClick () {
        closeAll();
        
        open("loading", true);
    }
    
    /**
     * Sent by buttons.
     */
    public void exitButtonClick () {
        closeAll();
        Application.Quit();
    }
    
    public void back () {
        closeAll();
        
        // Clamped at 0. For example, after home (1) and campaign (2), back reopens home from index
        // 1.
        historyIndex --;
        
        if (historyIndex < 0) {
            historyIndex = 0;
        }
        
        string page;
        // When no entry exists for the index, such as index 0, page stays null and open activates
        // nothing.
        pageHistory.TryGetValue(historyIndex, out page);
        
        open(page, false);
    }

    private void open (string page, bool withHistory = true) { 
        if (withHistory) {
            historyIndex ++;
            
            // Going forward after back overwrites the entry at that depth instead of adding a new
            // one.
            if (pageHistory.ContainsKey(historyIndex)) {
                pageHistory[historyIndex] = page;
            } else { 
                pageHistory.Add(historyIndex, page);
            }
        }
        
        if (page == "market")
        {
            // The market, training and equip pages also activate menuSnipers.
            marketMenu.SetActive(true);
            menuSnipers.SetActive(true);
            marketMenu.SendMessage("Opened");
        } 
        else if (page == "home") 
        {
            mainMenu.SetActive(true);
            menuEnemy.SetActive(true);
        }
        else if (page == "business") 
        {
            businessMenu.SetActive(true);
            businessMenu.SendMessage("Opened");
        }	
        else if (page == "campaign") 
        {
            campaignMenu.SetActive(true);
            campaignMenu.SendMessage("Opened");
        } 
        else if (page == "training")
        {
        	trainingMenu.SetActive(true);
        	menuSnipers.SetActive(true);
        	trainingMenu.SendMessage("Opened");
		}
        else if (page == "equip") {
        	equipMenu.SetActive(true);
        	menuSnipers.SetActive(true);
        	equipMenu.SendMessage("Opened");
		}
        else if (page == "loading") 
        {
            loadingMenu.SetActive(true);
            // Starts loading the scene of GameManager's current level asynchronously while the
            // loading page is shown.
            Application.LoadLevelAsync(GameManager.instance.getCurrentLevel().scene);
        }
    }
    
    private void close(string page) { 
    }
    
    private void closeAll() { 
        mainMenu.SetActive(false);
        menuEnemy.SetActive(false);
        menuSnipers.SetActive(false);
        
        
        // Every sniper object registered in Snipers is hidden as well.
        foreach (KeyValuePair<string, Sniper> pair in Snipers.instance.getSnipers()) {
            pair.Value.gameObject.SetActive(false);
        }
        
        // Closed is sent before deactivating, and only to menus that were open.
        if (campaignMenu.activeSelf) {
            campaignMenu.SendMessage("Closed");
        }
        campaignMenu.SetActive(false);
        
        if (businessMenu.activeSelf) {
            businessMenu.SendMessage("Closed");
        }
        businessMenu.SetActive(false);
        
        if (trainingMenu.activeSelf) {
        	trainingMenu.SendMessage("Closed");
        }
        trainingMenu.SetActive(false);
        
        if (marketMenu.activeSelf)
        {
        	marketMenu.SendMessage("Closed");
		}
        
        marketMenu.SetActive(false);
        
        if (equipMenu.activeSelf)
        {
        	equipMenu.SendMessage("Closed");
		}
        equipMenu.SetActive(false);
        
        loadingMenu.SetActive(false);
    }
}
