/*
 * Shows a frame-rate estimate, one divided by the last frame's duration, recomputed at most every
 * half second and drawn as a box at the bottom of the screen.
 */
using UnityEngine;

public class GUI_FPS : MonoBehaviour {
	string FPSstring;
	float FPSupdateTime;
    void OnGUI() {
        if (Time.time > FPSupdateTime) {
            FPSstring = "FPS: " + (1f / Time.deltaTime).ToString("#.00");
            FPSupdateTime = Time.time + 0.5f;
        }
		

        GUI.Box(new Rect(Screen.width * 0.5f - 40, Screen.height - 20, 180, 20), FPSstring);
    }
}
