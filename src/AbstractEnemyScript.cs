/*
 * Shared base for enemy behaviours. Awake caches the timer, animator, mover, gun-placement helper
 * and shooter, and subclasses drive them from their own Update state machines. changeState is the
 * one place that writes the state string, sets the animator integer, places the gun and resets the
 * shared timer, so subclasses switch states only through it. Hits arrive as hitMessage, which
 * moves to "die", reports to GameManager and alerts nearby enemies. Spawners configure new
 * instances through setBornPosition, runCommand, beAgressiveMessage and installBornParams.
 */
using UnityEngine;
using System;

public abstract class AbstractEnemyScript : MonoBehaviour
{
    /// <summary>
    /// Current behaviour name, written only by changeState; it is null until the first call.
    /// </summary>
    protected string state;
	protected bool playerRevealed;
	protected Vector3 vectorToPlayer;
	public int buddyFeelRadius;
	public float aimSpeed;
	public float seePlayerRange;
	
	public float walkTime;
	public float runTime;	
	public float lookArroundTime;
	public float fireTime;
	public float aimTime;
	public float deadViewTime;


	protected TimerUtil timer;	
	protected Animator animator;
	protected MoveScript moveScript;
	protected EnemyGunRenderHelper gunRenderHelper;
	
	protected vp_Shooter vp_Shooter;
	
	public GameObject bornPosition;
	
	public bool agressiveMode;
	/// <summary>
	/// Guards the kill count so that repeated hits on the same enemy add only one kill.
	/// </summary>
	private bool isDead;
    
    private void Awake()
    {
		timer = new TimerUtil();
		animator = GetComponent<Animator>();
		moveScript =  GetComponent<MoveScript>();
		gunRenderHelper = GetComponent<EnemyGunRenderHelper>();
		
		vp_Shooter = GetComponent<vp_Shooter>();
	}
	
	public void hitMessage(string info) { 
		// Keeps only the yaw, which levels the body before it dies.
		transform.rotation = Quaternion.Euler(new Vector3(0, transform.eulerAngles.y, 0));

		// Every hit, including hits after death, is passed to addShot and restarts the die timer
		// through changeState.
		changeState("die");
		GameManager.instance.addShot(info);
		
		if (!isDead) {
		    GameManager.instance.addKill();
		    isDead = true;
		}
		
		findNearBuddiesAndSendMessage("buddieDiedMessage");
	}
	
	protected void findNearBuddiesAndSendMessage(string message) {
	    // The radius is the int buddyFeelRadius. Every collider tagged Enemy in range gets the
	    // message, except this object's own, so an enemy with several colliders receives it once
	    // per collider.
	    Collider[] buddiesColliders = Physics.OverlapSphere(transform.position, buddyFeelRadius);
	    
	    for (int i = 0; i < buddiesColliders.Length; i ++) { 
	        if (buddiesColliders[i].tag == "Enemy" && buddiesColliders[i].gameObject != gameObject) {
		        buddiesColliders[i].SendMessage(message);
		    }
	    }
	}
	
	protected void getVectorToPlayer() {
	    GameObject player = GameObject.FindGameObjectWithTag("Player");
		// Direction between the centres of the two colliders' bounds, normalized. The player is
		// looked up by tag on each call and must have a Collider.
		vectorToPlayer = (player.GetComponent<Collider>().bounds.center - transform.GetComponent<Collider>().bounds.center).normalized;
	}
	
	protected bool checkIfPlayerVisible () { 
        if (transform == null) { 
            return false;
        } 
    
	    // Only colliders on layer 30 within seePlayerRange are candidates.
	    Collider[] playerInSeeRangeColliders = Physics.OverlapSphere(transform.position, seePlayerRange, 1 << 30);
		Vector3 higherMyPosition = transform.position + new Vector3(0, 1, 0);

		foreach (Collider playerCollider in playerInSeeRangeColliders) {
			Vector3 higherThemPosition = playerCollider.transform.position + new Vector3(0, 1, 0);
			Vector3 linecastPointShift = (higherMyPosition - higherThemPosition).normalized;
			RaycastHit hit;
			
			Physics.Linecast(higherMyPosition - linecastPointShift * 1.2f, higherThemPosition, out hit);
			
			// Only the first candidate decides. Any hit other than that collider returns false,
			// and a clear line or a hit on it returns true.
			if (hit.collider != null && hit.collider != playerCollider) { 
				return false;
			}
			

		    return true;
		}
		
		return false;
	}
	
	protected void changeState(string newState) {
	    // Animator codes are walk 0, fire 1, look 2, die 3, aim 5 and run 6; any other name
	    // becomes freeze with -1. Die leaves the gun where it was.
	    switch (newState) {
		    case "walk":
				state = "walk";
				animator.SetInteger("state", 0);
				gunRenderHelper.setToWalkPosition();
		    	break;
			case "look":
		        state = "look";
				animator.SetInteger("state", 2);
				gunRenderHelper.setToWalkPosition();
		       	break;
			case "fire":
			    state = "fire";
				animator.SetInteger("state", 1);
				gunRenderHelper.setToFirePosition();
		    	break;
			case "die":
			    state = "die";
				animator.SetInteger("state", 3);
		    	break;
			case "aim":
			    state = "aim";
				animator.SetInteger("state", 5);
				gunRenderHelper.setToAimPosition();
		    	break;
			case "run":
			    state = "run";
				animator.SetInteger("state", 6);
				gunRenderHelper.setToAimPosition();
			    break;
		    default:
		        state = "freeze";
		        animator.SetInteger("state", -1);
		        break;
		}
		
		// Every call restarts the timer, even when re-entering the same state, which is how look
		// can repeat itself.
		timer.reset();
	}
	
	protected float getRandValue(float value) {
	    float randParam = 1.5f;
	    // Uniform within value plus or minus two thirds of it; for example, 3 gives 1 to 5.
	    return UnityEngine.Random.Range(value - (value/randParam), value + (value/randParam));
	}
	
	//bornScript send message
	public void setBornPosition(GameObject position) { 
	    bornPosition = position;
	}
	
	public void runCommand(Vector3 direction) { 
	    moveScript.setDirection(direction);
	    changeState("run");
	}
	
	public void beAgressiveMessage() { 
	    agressiveMode = true;
	}
	
	public void installBornParams(BornScript.EnemyParams enemyParams) { 
	    // Only positive values override the inspector settings; zero or negative fields keep the
	    // current value.
	    if (enemyParams.buddyFeelRadius > 0)
	        buddyFeelRadius = enemyParams.buddyFeelRadius;
	    if (enemyParams.aimSpeed > 0)
	        aimSpeed = enemyParams.aimSpeed;
	    if (enemyParams.seePlayerRange > 0)
	        seePlayerRange = enemyParams.seePlayerRange;
	    if (enemyParams.walkTime > 0)
	        walkTime = enemyParams.walkTime;
	    if (enemyParams.runTime > 0) 
	        runTime = enemyParams.runTime;
	    if (enemyParams.lookArroundTime > 0)
	        lookArroundTime = enemyParams.lookArroundTime;
	    if (enemyParams.fireTime > 0)
	        fireTime = enemyParams.fireTime;
	    if (enemyParams.aimTime > 0)
	        aimTime = enemyParams.aimTime;
	    if (enemyParams.deadViewTime > 0)
	        deadViewTime = enemyParams.deadViewTime;
	}
	
	public void removedByPosition() { 
	    // Tells the spawner before destroying, so bornPosition must already be set.
	    bornPosition.SendMessage("enemyDied"); 
	    Destroy(gameObject);
	}
}
