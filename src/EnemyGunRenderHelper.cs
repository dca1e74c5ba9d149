/*
 * Moves the gun child between three preset poses, fire, walk and aim, as the enemy state machines
 * call the matching setter. Each pose is a local position plus Euler angles.
 */
using UnityEngine;

public class EnemyGunRenderHelper : MonoBehaviour {
	
	public Vector3 firePosition;
	public Vector3 fireRotation;
	
	public Vector3 walkPosition;
	public Vector3 walkRotation;
	
	public Vector3 aimPosition;
	public Vector3 aimRotation;
	
	private Vector3 position = Vector3.zero;
	private Vector3 rotation = Vector3.zero;
	
	public GameObject gun;
	public void Update()
	{
	}
	
	private void setParams(Vector3 position, Vector3 rotation) { 
	    gun.transform.localPosition = position;
	    // Rotations are stored as Euler angles and converted here.
	    gun.transform.localRotation = Quaternion.Euler(rotation);
	}
	
	public void setToFirePosition() { 
		setParams(firePosition, fireRotation);
	}
	
	public void setToWalkPosition() { 
		setParams(walkPosition, walkRotation);
		
	}
	
	public void setToAimPosition() { 
		setParams(aimPosition, aimRotation);
	}
}
