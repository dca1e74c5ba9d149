using UnityEngine;

public class EnterEventSender : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Fires once per Enemy-tagged collider that enters, so an enemy with several colliders counts
    /// more than once.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
		if (other.collider.gameObject.tag == "Enemy") { 
		    GameManager.instance.enterPositionEvent();
		}
    }
}
