using UnityEngine;

/// <summary>
/// Sits on the parent of the menu's rifle models, which are named as the rifles. The models start
/// hidden, so their parent registers them with Snipers before any menu shows one.
/// </summary>
public class MenuSnipersScript : MonoBehaviour {
	
	void Awake () {
		for(int i = 0; i < transform.childCount; i++){
			Snipers.instance.attachGameObject(transform.GetChild(i).gameObject);
		}
	}
}
