/*
 * Enemy that fights back. From look it aims at a visible player when alerted or in aggressive
 * mode, turns toward the player, fires, and aims again until the player is out of sight, then runs
 * in a random direction. A nearby death sends it straight to aim. As in the runner, each case sets
 * up when startTimer returns true and changes state once the timer finishes.
 */
using UnityEngine;

public class EnemyScript : AbstractEnemyScript
{
	
	
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        switch (state)
        {
            case "walk":

                if (timer.startTimer(getRandValue(walkTime)))
                {
                    moveScript.setRandomDirection();
                }
                else
                { }

                moveScript.walk();

                if (timer.isTimeFinished())
                {
                    changeState("look");
                }

                break;
            case "look":
                
                timer.startTimer(getRandValue(lookArroundTime));

                if (timer.isTimeFinished())
                {
                    // Aggressive enemies check for the player on every look; others check only
                    // after being alerted.
                    if (playerRevealed || agressiveMode)
                    {
                        if (checkIfPlayerVisible()) {
                            changeState("aim");
                        } else {
						    // Losing sight clears the alert and returns the enemy to patrol.
						    playerRevealed = false;
						    changeState("walk");
						}
                    }
                    else
                    {
                        changeState("walk");
                    }
                }

                break;
            case "fire":
                if (timer.startTimer(getRandValue(fireTime)))
                {
                    vp_Shooter.setWeaponPostionFix(new Vector3(0,2,0));
                }
				
				vp_Shooter.TryFire();
				
                if (timer.isTimeFinished())
                {
                    changeState("aim");
                }

                break;
            case "aim":
                if (timer.startTimer(getRandValue(aimTime)))
                {                
					// The direction is taken once per aim state, so later player movement is not
					// tracked until aim restarts.
					getVectorToPlayer();
                }
                else if (transform.rotation != Quaternion.LookRotation(vectorToPlayer))
                {
                    transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(vectorToPlayer), Time.deltaTime * aimSpeed);                        
                   
				   // Running out of time while still turning gives up and returns to walking.
				   if (timer.isTimeFinished())
                	{	
                    	changeState("walk");
	                }
                }
                else if (timer.isTimeFinished())
                {              
                    // If the enemy is facing the target when time is up, it fires when the player
                    // is visible and otherwise runs.
                    if (checkIfPlayerVisible()) {
                        changeState("fire");
                    } else {
                        changeState("run");
                    }
                }

                break;
			
			case "run":
                if (timer.startTimer(getRandValue(runTime)))
                {
                    // Unlike the runner, this enemy picks a fresh random direction on each run.
                    moveScript.setRandomDirection();
                }
                else
                { }

                moveScript.run();

                if (timer.isTimeFinished())
                {
                    if (checkIfPlayerVisible()) {
                        changeState("look");
                    } else {
                        changeState("walk");
                    }
                }

                break;

            case "die":

                timer.startTimer(deadViewTime);

                if (timer.isTimeFinished())
                {
                    Destroy(gameObject);
                    // Destroy is deferred to the end of the frame, so the spawner still receives
                    // enemyDied.
                    bornPosition.SendMessage("enemyDied");
                }

                break;
            default:
                changeState("look");
                break;


        }

    }

	
	public void buddieDiedMessage() {
	    // Dying or firing enemies ignore the alert; all others jump directly to aim.
	    if (state != "die" && state != "fire") {
		    playerRevealed = true;
		    changeState("aim");
		}
	}
}
