/*
 * Pulses a UILabel's brightness each frame by stepping all three channels by changeValue. The
 * direction reverses when red moves past startColor ± range or hits 0 or 1. The three-argument
 * Color also resets alpha to 1.
 */
using UnityEngine;

public class ColorChangeScript : MonoBehaviour {
	Color startColor;
	UILabel uiLabel;
	
	public float range = 0.5f;
	public float changeValue = 0.016f;
	
	bool toDown = true;
	
	// Use this for initialization
	void Start () {
		uiLabel = GetComponent<UILabel>();
		startColor = uiLabel.color;
	}
	
	// Update is called once per frame
	void Update () {

		if(toDown){
            uiLabel.color = new Color(uiLabel.color.r - changeValue, uiLabel.color.g - changeValue, uiLabel.color.b - changeValue);
            
			if(uiLabel.color.r < startColor.r - range || uiLabel.color.r <= 0){
				toDown = false;
			}
			
		}else{
            uiLabel.color = new Color(uiLabel.color.r + changeValue, uiLabel.color.g + changeValue, uiLabel.color.b + changeValue);
            
			if(uiLabel.color.r > startColor.r + range || uiLabel.color.r >= 1){
				toDown = true;
			}
			
		}
	}
}
