/*
 * Trigger zone that makes any Enemy-tagged object entering it report to its spawner and destroy
 * itself.
 */
using UnityEngine;

public class EnemyRemovePositionScript : MonoBehaviour {
    void OnTriggerEnter(Collider other)
	{
		if (other.collider.gameObject.tag == "Enemy") { 
		    other.gameObject.SendMessage("removedByPosition");
		}
	}
}
