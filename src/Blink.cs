/*
 * Every frame sets the material to red, at full alpha for the first 0.1 seconds of each 0.2-second
 * span of fixedTime and at 0.6 alpha for the second.
 */
using UnityEngine;

//Blink for critical hit messages
public class Blink : MonoBehaviour
{
    private void Update()
    {
        if (Time.fixedTime % 0.2 < 0.1)
            GetComponent<Renderer>().material.color = new Color(1f, 0f, 0f, 1f);
        else
            GetComponent<Renderer>().material.color = new Color(1f, 0f, 0f, 0.6f);
    }
}
