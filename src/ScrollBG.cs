/*
 * Moves this object left at speed units per second and snaps it back to the origin once x drops
 * below -17.82, looping the backdrop scroll; Start picks the backdrop through
 * Backgrounds.SetBackdrop.
 */
using UnityEngine;

public class ScrollBG : MonoBehaviour {
    public float speed;
    public float currentTimeChangeBG;
    public float maxTimeChangeBG;

    void Start()
    {
        Backgrounds.SetBackdrop();
    }

    // Update is called once per frame
    void Update() 
	{
            transform.position -= new Vector3(speed * Time.deltaTime, 0, 0);

            if (transform.position.x < -17.82)
            {
                transform.position = new Vector3(0, 0, 0);
            }
	}
}
