using UnityEngine;

/// <summary>
/// Shakes a shield for maxShakeTime seconds when its side is struck.
/// </summary>
public class Shield : MonoBehaviour {
    Vector2 OriginalPos;
    bool Shaking;
    float currentShakeTime;
    float maxShakeTime = 0.5f;
    private int value;
    private int fill;

    void Start () {
        // A shield whose parent is named "Player" listens for the player notification. Any other
        // shield listens for the enemy one.
        if (transform.parent.name == "Player")
        {
            GameManager.Notifications.AddListener(this, "ShakeShieldPlayer");
        }

        if (transform.parent.name != "Player")
        {
            GameManager.Notifications.AddListener(this, "ShakeShieldEnemy");
        }
	}

    void Update()
    {

        if (Shaking == true)
        {
            currentShakeTime += Time.deltaTime;
        }

        if (Shaking == true)
        {
            // Each frame adds a fresh random offset to the current position. The jitter therefore
            // builds on itself rather than centering on a fixed point.
            transform.position = new Vector2(transform.position.x + UnityEngine.Random.Range(-0.05f, 0.05f), transform.position.y + UnityEngine.Random.Range(-0.06f, 0.06f));
        }

        // After 0.5 s of shaking the timer resets, so the next hit shakes for the full time again.
        if (currentShakeTime >= maxShakeTime)
        {
            currentShakeTime = 0;
            Shaking = false;
        }
    }

    public void ShakeShieldPlayer()
    {
        Shaking = true;
    }
    public void ShakeShieldEnemy()
    {
        Shaking = true;
    }
}
