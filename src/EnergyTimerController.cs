/*
 * Counts EnergyManager.RemainingTime down once per real-time second and shows it as
 * minutes:seconds, or blank when nothing remains.
 */
using UnityEngine;

public class EnergyTimerController : MonoBehaviour {

    int prevSec;

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        // This runs only when the whole second of realtimeSinceStartup changes, so the count drops
        // once per second whatever the frame rate. The count is decremented even when it is
        // already zero or below.
        if (Mathf.FloorToInt(Time.realtimeSinceStartup) != prevSec)
        {
            gameObject.GetComponent<UnityEngine.UI.Text>().text = EnergyManager.RemainingTime <= 0 ? string.Empty : GetTimeText(EnergyManager.RemainingTime);
            EnergyManager.RemainingTime--;
            prevSec = Mathf.FloorToInt(Time.realtimeSinceStartup);
        }
	}

    string GetTimeText(int time)
    {
        // Integer division does the flooring: 125 gives "2:05".
        return Mathf.Floor(time / 60).ToString() + ":" + (time % 60).ToString("D2");
    }
}
