/*
 * Browser for business levels. Next and Previous step a wrapping index through BusinessLevels, and
 * showLevel fills the labels, stores the choice in GameManager and shows exactly one action
 * button. The button depends on PlayerModel: play when the ticket is bought or dontLock is set,
 * and lock with a countdown while a nonzero remaining time exists. Otherwise it shows buy when the
 * level is affordable and no-money when it is not. BusinessMenuTimerScript calls lockTimerFinished
 * when the countdown ends, so the buttons are recomputed.
 */
using UnityEngine;

public class BusinessMenuScript : MonoBehaviour
{
    private BusinessLevels levels;

    public UILabel price, possibleEarnings, description, time;

    public GameObject buyButton, lockImage;
    public BusinessMenuTimerScript lockTimer; 
    public GameObject lockButton; 
    public GameObject playButton; 
    public GameObject noMoneyButton;
    
    public bool dontLock;
    private int current;

    private Level currentLevel;
    
    public GameObject runLevelIcon;
    public GameObject surviveLevelIcon;
    public GameObject attackLevelIcon;
	public GameObject wavesLevelIcon;
	
	private bool lockTimeFinishedActionDone;

    // Use this for initialization
    void Awake()
    {
        levels = BusinessLevels.instance;
    }

    void Start()
    {
        currentLevel = GameManager.instance.getCurrentLevel();
        // The starting index is the id of GameManager's current level, so ids are used as list
        // indexes.
        current = currentLevel.id;
    }

    // Update is called once per frame
    void Update()
    { }

    public void Opened()
    {
        currentLevel = levels.getByIndex(current);
        showLevel();
    }

    public void Closed()
    { 
        currentLevel = levels.getByIndex(current);
    }
    
    public void Next()
    {
        current++;

        currentLevel = levels.getByIndex(current);
        // Stepping past the last level wraps to index 0; this relies on getByIndex returning null
        // there.
        if (currentLevel == null)
        {
            current = 0;
            currentLevel = levels.getByIndex(0);
        }


        showLevel();
    }

    public void Previous()
    {
        if (current > 0)
        {
            current--;
        }
        else {
            // From index 0, Previous wraps to the last level.
            current = levels.getLevels().Count - 1;
        }

        currentLevel = levels.getByIndex(current);

        showLevel();
    }

    private void showLevel()
    { 
        lockTimeFinishedActionDone = false;
        
        price.text = "Price: " + currentLevel.price + "$";
        possibleEarnings.text = currentLevel.possibleEarnings;
        description.text = currentLevel.description;
        time.text = TimerUtil.timeToString(currentLevel.gameDuration);
        
        GameManager.instance.setCurrentLevel("business", current);

        // All action buttons are hidden first, so only the one chosen below is visible.
        buyButton.SetActive(false);
        playButton.SetActive(false);
        lockButton.SetActive(false);
        lockImage.SetActive(false);
        noMoneyButton.SetActive(false);
        
        if (PlayerModel.instance.isBusinessTicketBought(currentLevel.id) || dontLock)
        {
            playButton.SetActive(true);
        }
        else
        {
            // A nonzero remaining time takes priority over buying. The affordability check after
            // it reads the price through GameManager.getCurrentLevel() rather than currentLevel.
            float remainingTime = PlayerModel.instance.getBusinessLevelRemainingTime(currentLevel.id);
            
            if (remainingTime != 0)
            {
                lockButton.SetActive(true);
                lockImage.SetActive(true);
                // Hands the countdown to the timer script, which calls lockTimerFinished when it
                // runs out.
                lockTimer.remainingTime = remainingTime;
            }
            else if (PlayerModel.instance.getMoney() >= GameManager.instance.getCurrentLevel().price)
            {
                buyButton.SetActive(true);
            }
            else
            {
                noMoneyButton.SetActive(true);
            }
        }
        
        showLevelIcon();
    }

    public void buy() {
        PlayerModel.instance.buyBusinessTicket(currentLevel);
        showLevel();
    }
    
    public void lockTimerFinished() {
        // The timer calls this every frame once it reaches zero. The flag, which showLevel clears,
        // limits the refresh to once.
        if (!lockTimeFinishedActionDone) {
            showLevel();
            lockTimeFinishedActionDone = true;
        }
    }
    
    private void showLevelIcon() {
    	hideLevelIcons();
    	
    	// Any goal type other than survive, run or waves shows the attack icon.
    	if (currentLevel.goalType == "survive")
        {
        	surviveLevelIcon.SetActive(true);
        } 
        else if (currentLevel.goalType == "run") 
        {
        	runLevelIcon.SetActive(true);
        } 
        else if (currentLevel.goalType == "waves")
        {
        	wavesLevelIcon.SetActive(true);
        }
        else
        {
        	attackLevelIcon.SetActive(true);
		}
    }
    
    private void hideLevelIcons() { 
    	runLevelIcon.gameObject.SetActive(false);
        surviveLevelIcon.gameObject.SetActive(false);
        attackLevelIcon.gameObject.SetActive(false);
		wavesLevelIcon.gameObject.SetActive(false);
    }
}
