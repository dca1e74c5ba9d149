/*
 * Spawner that instantiates enemies near its own position at randomised intervals and configures
 * each one by SendMessage. In normal mode it keeps the live count under enemyLimit and relies on
 * enemies calling enemyDied. In waves mode it produces a per-wave quota scaled by GameManager's
 * wave number and starts again when that number grows.
 */
using System;
using UnityEngine;

public class BornScript : MonoBehaviour
{
    public GameObject enemyBrownPrefab;
    public GameObject enemyBluePrefab;
    private TimerUtil timer;

    public float bornFrequency;
    public float bornFrequencyRandParam;
    public float enemyLimit;
    private float enemyCount;
    public bool startRunning;
	public bool agressiveMode;
	
	public bool wavesMode;
	public float multiplyParam;
	private int producedEnemyCount;
	private int currentWave = 1;
    private bool waveProducingDone;

    [Serializable]
    public class EnemyParams
    {
		public int buddyFeelRadius;
		public float aimSpeed;
		public float seePlayerRange;
		
		public float walkTime;
		public float runTime;	
		public float lookArroundTime;
		public float fireTime;
		public float aimTime;
		public float deadViewTime;
    }

    public EnemyParams enemyParams;

    // Use this for initialization
    void Start()
    {
        timer = new TimerUtil();
    }

    // Update is called once per frame
    void Update()
    {
        if (wavesMode)
        {
            if (!waveProducingDone)
            {
                wavesModeUpdate();
            }
          
            // A higher global wave clears the quota counter and resumes production.
            if (GameManager.gameTypeHandler.currentWave > currentWave)
            {
                producedEnemyCount = 0;
                waveProducingDone = false;
                currentWave = GameManager.gameTypeHandler.currentWave;
            }
        }
        else
        {
            normalModeUpdate();
        }
    }
    
    private void normalModeUpdate() {
    	if (timer.startTimer(getBornFrequency())) {
            // enemyCount goes down again in enemyDied, so spawning resumes after losses.
            if (enemyCount < enemyLimit)
            {
				createEnemy();
                enemyCount++;
            }
			else
			{}
        }
        else
        { }

        if (timer.isTimeFinished())
        {
        }
    }
    
    private void wavesModeUpdate() {
    	if (timer.startTimer(getBornFrequency())) {
            // The quota is enemyLimit × wave × multiplyParam; for example, 5 × 2 × 1.5 gives 15
            // enemies for wave 2.
            if (producedEnemyCount < enemyLimit * (GameManager.gameTypeHandler.currentWave * multiplyParam))
            {
				createEnemy();
                producedEnemyCount ++;
                GameManager.instance.addCurrentWaveEnemyCount(1);
            }
			else
			{
			    waveProducingDone = true;
            }
        }
        else
        { }

        if (timer.isTimeFinished())
        {
        }
    }

    public void enemyDied()
    {
        // Decremented in both modes; waves mode also lowers GameManager's current-wave count.
        enemyCount--;
        
        if (wavesMode) {
            GameManager.instance.addCurrentWaveEnemyCount(-1);
        }
    }

    private GameObject createEnemy()
    {
        GameObject enemy;

        // Roughly even split: a non-negative value picks the brown prefab and a negative one the
        // blue.
        float rand = UnityEngine.Random.Range(-1.0f, 1.0f);
        
        if(rand >= 0)
            enemy = Instantiate(enemyBrownPrefab) as GameObject;
        else
            enemy = Instantiate(enemyBluePrefab) as GameObject;
        
        // Random offset of up to 1.35 units on x and z.
        enemy.transform.position = transform.position + 
		    new Vector3(UnityEngine.Random.Range(-1.35f, 1.35f), 0, UnityEngine.Random.Range(-1.35f, 1.35f));
        
        // Instantiate has already run the enemy's Awake, so its components are cached before these
        // messages arrive. installBornParams comes last, after runCommand has set the run state.
        enemy.SendMessage("setBornPosition", gameObject); 

        if (startRunning)
        {
            // The enemy runs along the spawner's forward direction.
            enemy.SendMessage("runCommand", transform.rotation * Vector3.forward);
        }
		
        if (agressiveMode) { 
		    enemy.SendMessage("beAgressiveMessage");
		}

        enemy.SendMessage("installBornParams", enemyParams);
        
        return enemy;
    }
    
    private float getBornFrequency() { 
        // Multiplier between 1 and bornFrequencyRandParam; for example, 2 × [1,3] gives 2 to 6. A
        // parameter of 1 or less gives the fixed value.
        if(bornFrequencyRandParam > 1)
            return bornFrequency * UnityEngine.Random.Range(1f, bornFrequencyRandParam);
        else
            return bornFrequency;
    }
}
