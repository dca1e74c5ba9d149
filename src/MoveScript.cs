using UnityEngine;

/// <summary>
/// Moves the enemy along its direction at walk or run speed and turns it to face that way.
/// </summary>
public class MoveScript : MonoBehaviour {
	
	public float walkSpeed;
	public float runSpeed;
	
	private Vector3 direction = Vector3.forward;
	
	public void setDirection(Vector3 direction){
		this.direction = direction;
	}
	
	/// <summary>
	/// Any direction on the ground.
	/// </summary>
	public void setRandomDirection(){
		direction = Quaternion.Euler(0, Random.Range(0f, 360f), 0) * Vector3.forward;
	}
	
	public void walk(){
		move(walkSpeed);
	}
	
	public void run(){
		move(runSpeed);
	}
	
	private void move(float speed){
		transform.position = transform.position + direction * speed * Time.deltaTime;
		transform.rotation = Quaternion.LookRotation(direction);
	}
}
