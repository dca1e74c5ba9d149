using UnityEngine;

/// <summary>
/// A button of the scene, bound to a target and a message as NGUI binds them. A click reaches the
/// message only while the button is shown.
/// </summary>
public class Button : MonoBehaviour
{
	public GameObject target;
	public string message;
}
