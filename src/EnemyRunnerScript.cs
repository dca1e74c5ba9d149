/*
 * Enemy variant that flees rather than fighting. When a nearby enemy dies it marks the player
 * revealed and runs; after running it looks again if the player is visible and otherwise resumes
 * walking. Update dispatches on the state string every frame. Each case does its setup when
 * startTimer returns true, then its per-frame work, and changes state when isTimeFinished reports
 * that the randomised duration is over.
 */
using UnityEngine;
using System;

public class EnemyRunnerScript : AbstractEnemyScript
{
    // Use this for initialization
    void Start()
    {
    }

	public void buddieDiedMessage() {
	    // The alert is ignored while dying or firing.
	    if (state != "die" && state != "fire") {
		    playerRevealed = true;
		    changeState("run");
		}
	}
	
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
                    // A revealed player who is still visible triggers another run. One who is out
                    // of sight clears the flag and restarts look.
                    if (playerRevealed)
                    {
                        if (checkIfPlayerVisible()) {
                            changeState("run");
                        } else {
						    playerRevealed = false;
						    changeState("look");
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
                    // Sets the shooter's weapon offset 2 units up on y at the start of fire.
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
					getVectorToPlayer();
                }
                else if (transform.rotation != Quaternion.LookRotation(vectorToPlayer))
                {
                    // Turns a fraction of deltaTime × aimSpeed of the way each frame; for example,
                    // 5 at 60 frames per second is about 0.08. The finish check below is reached
                    // only once the rotation equals the target, which Unity compares with a small
                    // tolerance.
                    transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(vectorToPlayer), Time.deltaTime * aimSpeed);                        
                }
                else if (timer.isTimeFinished())
                {              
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
                    try
                    {
                    }
                    catch (Exception ex)
                    {                    
                    }
                }
                else
                { }

                // Moves along whatever direction MoveScript already has, such as the one set by
                // runCommand.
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
                    // Destroy takes effect at the end of the frame, so the spawner can still be
                    // notified after it. The catch keeps a missing spawner from stopping this
                    // Update.
                    Destroy(gameObject);
                    try
                    {
						bornPosition.SendMessage("enemyDied");
                    }
                    catch (Exception ex)
                    { }
                }

                break;
            default:
                // Also the entry point: state is null before the first changeState, so the first
                // frame lands here.
                changeState("look");
                break;


        }

    }
}
