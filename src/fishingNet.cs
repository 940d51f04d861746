/*
 * Runs a thrown net that can catch the player, hold them, then fade away and reset. A
 * ThrowingFishingNet notification sets the thrown flag, and while thrown the net's x scale changes
 * each frame; the player is caught when the renderer bounds overlap and they are within 2 units. A
 * catch pins the net above the player, clears the player's attack flags, posts a
 * ChangePlayerAction and sends the parent EnemyBase toward the player. After waitTimeInNet seconds
 * a one-second fade runs, the enemy moves away, and everything is restored. Hitting a platform
 * while thrown ends the throw and resets the net after half a second.
 */
using UnityEngine;
using System.Collections;

public class fishingNet : MonoBehaviour {
    public bool fishingNetIsThrowed = false;
    private float currenTime = 0;
    private bool playerIsInNet = false;
    private Color originalColor;
    private bool startToFadeOutNet = false;
    public bool netIsInTheAir = false;
    private int waitTimeInNet = 5;
    // Use this for initialization
    void Start () {
        GameManager.Notifications.AddListener(this, "ThrowingFishingNet");
        // The starting colour is captured here so the fade can restore it at the end.
        originalColor = this.GetComponent<SpriteRenderer>().color;
    }
	
	// Update is called once per frame
	void Update () {
	    if (fishingNetIsThrowed)
        {
            netIsInTheAir = true;
            // Starting from the reset scale of -1, this makes x more negative, so the net
            // stretches wider; after 0.5 s x is -2.
            this.transform.localScale -= new Vector3(Time.deltaTime * 2, 0, 0);
            if (this.GetComponent<SpriteRenderer>().bounds.Intersects(GameObject.Find("Player").GetComponent<SpriteRenderer>().bounds) && Vector2.Distance(this.transform.position, GameObject.Find("Player").transform.position) < 2)
            {
                playerIsInNet = true;
            }
            
        }

        if (playerIsInNet)
        {
            // The coroutine starts only on the first caught frame, because fishingNetIsThrowed is
            // cleared straight after; later frames only keep the net pinned.
            if (fishingNetIsThrowed)
            {
                StartCoroutine(waitForIsInNet(waitTimeInNet));
            }
            fishingNetIsThrowed = false;
            // Set every frame while the player is caught, so the net follows them at 1.5 units
            // right and 2 up.
            this.transform.position = new Vector2(GameObject.Find("Player").transform.position.x + 1.5f, GameObject.Find("Player").transform.position.y + 2);
            this.GetComponent<SpriteRenderer>().sortingOrder = 10;
            this.transform.localScale = new Vector2(4, 4);
            GameObject.Find("Player").GetComponent<Animator>().SetBool("AtkUp", false);
            GameObject.Find("Player").GetComponent<Animator>().SetBool("AtkMed", false);
            GameObject.Find("Player").GetComponent<Animator>().SetBool("AtkDwn", false);
            GameManager.Notifications.PostNotification(new ActionInfo(false, true, false), "ChangePlayerAction");

            this.transform.parent.GetComponent<EnemyBase>().scriptedact = GameManager.ScriptedActEnum.MOVEENEMYTOPLAYER;
            

        }
        if (startToFadeOutNet)
        {
            currenTime += Time.deltaTime;
            this.transform.parent.GetComponent<EnemyBase>().scriptedact = GameManager.ScriptedActEnum.MOVEENEMYAWAYPLAYER;
            // Color.Lerp clamps currenTime to 0..1, so alpha goes from the original value to 0
            // over one second.
            this.GetComponent<SpriteRenderer>().color = Color.Lerp(originalColor, new Color(originalColor.r, originalColor.g, originalColor.b , 0), currenTime);
            // After one second, everything the catch changed is restored, and playerIsInNet is
            // cleared so the catch branch stops.
            if (currenTime > 1)
            {
                this.transform.localScale = new Vector2(-1, 2);
                this.transform.localPosition = new Vector2(1, 0);
                this.GetComponent<SpriteRenderer>().sortingOrder = -1;
                GameManager.Notifications.PostNotification(new ActionInfo(true, true, true), "ChangePlayerAction");
                currenTime = 0;
                startToFadeOutNet = false;
                playerIsInNet = false;
                this.GetComponent<SpriteRenderer>().color = originalColor;
                netIsInTheAir = false;
            }
        }
    }
    private void ThrowingFishingNet()
    {
        fishingNetIsThrowed = true;
    }
    private void OnCollisionEnter2D(Collision2D coll)
    {
        // A platform hit counts only while the net is thrown, and a caught player has already
        // cleared that flag, so a held net is not reset here.
        if (coll.gameObject.tag == "Platform" && fishingNetIsThrowed)
        {
            fishingNetIsThrowed = false;
            StartCoroutine(waitForFishingNet(0.5f));

        }
    }
    IEnumerator waitForFishingNet(float secondsToWait)
    {
        yield return new WaitForSeconds(secondsToWait);

        this.transform.localScale = new Vector2(-1, 2);
        this.transform.localPosition = new Vector2(1, 0);
        netIsInTheAir = false;
    }
    IEnumerator waitForIsInNet(float secondsToWait)
    {
        yield return new WaitForSeconds(secondsToWait);
        startToFadeOutNet = true;
    }
   
}
