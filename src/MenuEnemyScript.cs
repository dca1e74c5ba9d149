/*
 * Enemy logic for the menu scene, kept in this class rather than derived from AbstractEnemyScript.
 * Start unpauses vp_TimeUtility, caches components and enters look. Update then alternates between
 * look and walk on randomised timers without moving. Hits lead to die and alert nearby enemies,
 * which aim briefly and then return to look.
 */
using UnityEngine;
using System;

public class MenuEnemyScript : MonoBehaviour
{
    protected string state;
	protected bool playerRevealed;
	protected Vector3 vectorToPlayer;
	public int buddyFeelRadius;
	public float aimSpeed;
	public float seePlayerRange;
	
	public float walkTime;
	public float lookArroundTime;
	public float fireTime;
	public float aimTime;
	public float deadViewTime;


	protected TimerUtil timer;	
	protected Animator animator;
	protected MoveScript moveScript;
	protected EnemyGunRenderHelper gunRenderHelper;
	
	protected vp_Shooter vp_Shooter;
	
    
    // Use this for initialization
    void Start()
    {
    	// Clears vp_TimeUtility's pause flag when this enemy starts.
    	vp_TimeUtility.Paused = false;
    	
    	timer = new TimerUtil();		
		animator = GetComponent<Animator>();
		moveScript =  GetComponent<MoveScript>();
		gunRenderHelper = GetComponent<EnemyGunRenderHelper>();
		
		vp_Shooter = GetComponent<vp_Shooter>();
		
		changeState("look");
    }

    // Update is called once per frame
    void Update()
    {
        switch (state)
        {
            case "walk":
				
                // Walk here only waits out its time; the MoveScript is never told to move.
                if (timer.startTimer(getRandValue(walkTime)))
                {
                }

                if (timer.isTimeFinished())
                {
					changeState("look");
                }

                break;
            case "look":
                
                // Look and walk loop until a message changes the state.
                timer.startTimer(getRandValue(lookArroundTime));

                if (timer.isTimeFinished())
                {
                    changeState("walk");
                }

                break;
            case "fire":
                if (timer.startTimer(getRandValue(fireTime)))
                {
                    vp_Shooter.setWeaponPostionFix(new Vector3(0,2,0));
                }
				
				// TryFire runs every frame for the randomised fire time, and then the enemy goes
				// back to look.
				vp_Shooter.TryFire();
				
                if (timer.isTimeFinished())
                {
                    changeState("look");
                }

                break;
            case "aim":
                // Aim only waits its randomised time before returning to look; it does not turn.
                if (timer.startTimer(getRandValue(aimTime)))
                {                
					
                }
                else if (timer.isTimeFinished())
                {              
					changeState("look");
                }
	
                break;

            case "die":

                timer.startTimer(deadViewTime);

                if (timer.isTimeFinished())
                {
                    // No spawner is notified here.
                    Destroy(gameObject);
                }

                break;
            default:
                // Reached for freeze, which any unknown name such as run produces. It only logs,
                // and the state never changes.
                Debug.Log("default");
                break;


        }

    }

    public void hitMessage()
    { 
        // Faces along vectorToPlayer flattened to the horizontal plane, but only when the player
        // was revealed.
        if (playerRevealed) {
	    	transform.rotation = Quaternion.LookRotation(new Vector3(vectorToPlayer.x, 0, vectorToPlayer.z));		
		}
		changeState("die");

		findNearBuddiesAndSendMessage("buddieDiedMessage");
	}
	
	public void buddieDiedMessage() {
	    if (state != "die" && state != "fire") {
		    playerRevealed = true;
		    changeState("aim");
		}
	}
	
	protected void findNearBuddiesAndSendMessage(string message) {
	    // Every Enemy-tagged collider within the int radius gets the message, except this object's
	    // own, once per collider.
	    Collider[] buddiesColliders = Physics.OverlapSphere(transform.position, buddyFeelRadius);
	    
	    for (int i = 0; i < buddiesColliders.Length; i ++) { 
	        if (buddiesColliders[i].tag == "Enemy" && buddiesColliders[i].gameObject != gameObject) {
		        buddiesColliders[i].SendMessage(message);
		    }
	    }
	}
	
	protected void getVectorToPlayer() {
	    GameObject player = GameObject.FindGameObjectWithTag("Player");
		vectorToPlayer = (player.GetComponent<Collider>().bounds.center - transform.GetComponent<Collider>().bounds.center).normalized;
	}
	
	protected bool checkIfPlayerVisible () {
	    if (transform == null) {
	        return false;
        }
        
	    // Candidates are colliders on layer 30 within seePlayerRange.
	    Collider[] playerInSeeRangeColliders = Physics.OverlapSphere(transform.position, seePlayerRange, 1 << 30);
		Vector3 higherMyPosition = transform.position + new Vector3(0, 1, 0);

		foreach (Collider playerCollider in playerInSeeRangeColliders) {
			Vector3 higherThemPosition = playerCollider.transform.position + new Vector3(0, 1, 0);
			Vector3 linecastPointShift = (higherMyPosition - higherThemPosition).normalized;
			RaycastHit hit;
			
			// The line starts 1.2 units from the raised own position toward the target, with both
			// ends 1 unit up.
			Physics.Linecast(higherMyPosition - linecastPointShift * 1.2f, higherThemPosition, out hit);
			
			if (hit.collider != null && hit.collider != playerCollider) { 
				// A blocked line moves on to the next candidate, so any one clear candidate makes
				// the result true.
				continue;
			}
			

		    return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Uses the same animator codes as the enemies, but has no run case, and aim uses the fire gun
	/// pose.
	/// </summary>
	protected void changeState(string newState) {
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
				gunRenderHelper.setToFirePosition();
		    	break;
		    default:
		        state = "freeze";
		        animator.SetInteger("state", -1);
		        break;
		}
		
		// Every transition restarts the timer.
		timer.reset();
	}
	
	protected float getRandValue(float value) {
	    float randParam = 1.5f;
	    // Uniform in value ± value/1.5; for example, 4.5 gives 1.5 to 7.5.
	    return UnityEngine.Random.Range(value - (value/randParam), value + (value/randParam));
	}
}
