/*
 * Flings a dropped coin left and up with a random force. It falls under physics until it touches a
 * Platform-tagged object, then loses its Rigidbody2D and eases toward the CoinMagnet object with
 * growing speed. Within 0.5 units of the magnet it adds its value, chosen by name, to
 * GameManager.Coins. It then plays a pickup sound unless SFX is off, posts UpdateCoins and
 * destroys itself.
 */
using UnityEngine;

//Magnet effect for the coins
public class CoinMagnet : MonoBehaviour
{
    private Vector3 magnetPosition;
    private float speedMagnet = 1f;
    private float currentWaitTime = 0f;
    private GameObject CoinCounter;
    private bool coinCollidedWithFloor;

    private void Start()
    {
        magnetPosition = GameObject.Find("CoinMagnet").transform.position;
        // Next excludes its upper bound, so the x force lies in [-200, -50) and the y force in
        // [100, 500).
        GetComponent<Rigidbody2D>().AddForce(new Vector2(GameManager.randomNumberGenerator.Next(-200, -50), GameManager.randomNumberGenerator.Next(100, 500)));
    }

    private void Update()
    {
        currentWaitTime += Time.deltaTime;

        if (coinCollidedWithFloor)
        {
            // Removing the body takes the coin out of physics, so the Lerp below is the only thing
            // moving it.
            Destroy(GetComponent<Rigidbody2D>());
            transform.position = Vector2.Lerp(transform.position, magnetPosition, speedMagnet * Time.deltaTime);
            // The Lerp fraction is speedMagnet times deltaTime and grows by 0.25 each frame. At 60
            // fps it starts near 0.017 and reaches about 0.43 after 100 frames. Once it reaches 1,
            // Lerp clamps and the coin lands on the magnet.
            speedMagnet += 0.25f;
        }

        // This test runs on every frame, even before landing, so a coin passing within 0.5 units
        // in mid-air is collected too. A coin with an unlisted name adds nothing but still sounds
        // and is destroyed.
        if (Vector2.Distance(transform.position, magnetPosition) < 0.5f)
        {
            if (name == "CopperCoin")
                GameManager.Coins++;

            if (name == "BronzeCoin")
                GameManager.Coins += 20;

            if (name == "SilverCoin")
                GameManager.Coins += 400;

            if (name == "GoldCoin")
                GameManager.Coins += 1000;

            if (!GameManager.SFXOFF)
            {
                AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/PickupCoin"), transform.position);
            }

            GameManager.Notifications.PostNotification(this, "UpdateCoins");
            Destroy(gameObject);
        }
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Platform")
        {
            coinCollidedWithFloor = true;
        }
    }
}
