using UnityEngine;

public class ChartboostTaps : MonoBehaviour {
    private int taps;

    // Use this for initialization
    void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Counts primary button presses and touches. Every 20th press shows an interstitial and
        // restarts the count.
        if (Input.GetMouseButtonDown(0))
        {
            taps++;
            if (taps >= 20)
            {
                taps = 0;
                Chartboost.ShowInterstitial();
            
            }
        }
	}
}
