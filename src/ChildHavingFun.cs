/*
 * Wanders a sprite left and right between two local x limits, picking a new random behaviour every
 * two seconds. Update adds up frame time, and once it passes 2 seconds it resets the timer and
 * draws a value from the shared GameManager generator, which sets the walking direction or toggles
 * a flag. Every frame the sprite then walks in the current direction, flips its x scale to face
 * that way, and turns around when it crosses a limit.
 */
using UnityEngine;

public class ChildHavingFun : MonoBehaviour {
    private float currenTime = 0;
    private Animator anim;
    private int randomActionValue;
    private bool moveFoward= false;
    private bool standStill = false;
    private float moveSpeed = 1;
    private int leftMargin = -3;
    /// <summary>
    /// The limits are compared against localPosition.x, so they are in the parent's space, while
    /// the movement is applied to the world position.
    /// </summary>
    private int rightMargin = 3;
    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();
        // Sets the animator's Speed parameter once; nothing here changes it afterwards.
        anim.SetFloat("Speed", 2);
    }
	
	// Update is called once per frame
	void Update () {
        currenTime += Time.deltaTime;
        if (currenTime > 2)
        {
            
            // The timer is reset to zero rather than reduced by 2, so any time past the threshold
            // is dropped.
            currenTime = 0;
            randomActionValue = GameManager.randomNumberGenerator.Next(3);
            switch (randomActionValue)
            {
                case 0:
                    moveFoward = false;
                    break;
                case 1:
                    moveFoward = true;
                    break;
                case 2:
                    standStill = !standStill;
                    break;
                case 3:
                    anim.SetBool("FakeUp", false);
                    anim.SetBool("FakeDwn", true);
                    break;
                case 4:
                    anim.SetBool("FakeUp", false);
                    anim.SetBool("FakeDwn", false);
                    break;
                case 5:
                    anim.SetBool("FakeDwn", false);
                    anim.SetBool("FakeUp", true);
                    break;
            }
            
        }
       
        // Example: at 60 fps with moveSpeed 1 the sprite moves about 0.0167 units a frame, so
        // walking from -3 to 3 takes about 6 seconds unless a random draw turns it around first.
        if (moveFoward)
        {
            transform.localScale = new Vector2(0.7f, 0.7f);
            transform.position += Vector3.right * moveSpeed * Time.deltaTime;
            if (transform.localPosition.x > rightMargin)
            {
                moveFoward = false;
            } 
        }
        else
        {
            transform.localScale = new Vector2(-0.7f, 0.7f);
            transform.position -= Vector3.right * moveSpeed * Time.deltaTime;
            if (transform.localPosition.x < leftMargin)
            {
                moveFoward = true;
            }
        }
	}
}
