/*
 * Counts remainingTime down by frame time and shows it on the attached label. Once the time is
 * zero or below, it asks the business menu every frame to refresh its lock state.
 */
using UnityEngine;

public class BusinessMenuTimerScript : MonoBehaviour
{
    public float remainingTime;
    private UILabel label; 
    public BusinessMenuScript businessMenu;
    
    // Use this for initialization
    void Start()
    {
        label = this.gameObject.GetComponent<UILabel>();
    }

    // Update is called once per frame
    void Update()
    {
        if (remainingTime > 0)
        {
            label.text = TimerUtil.timeToString(remainingTime); 
            remainingTime -= UnityEngine.Time.deltaTime;
        }
        else { 
            businessMenu.lockTimerFinished();
        }
    }
}
