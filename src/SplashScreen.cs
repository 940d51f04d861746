/*
 * Adds up frame time and, once two seconds have passed, loads the scene that follows the current
 * one in build order.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour {

    float timerCounter;
    float timerMax = 2F;
	// Update is called once per frame
	void Update () 
    {
        timerCounter += Time.deltaTime;

        if (timerCounter >= timerMax)
        {
            Application.LoadLevel(Application.loadedLevel + 1);
        }
    }
}
