using UnityEngine;

/// <summary>
/// Shakes a shield for maxShakeTime seconds when its side is struck.
/// </summary>
public class Shield : MonoBehaviour {
    Vector2 OriginalPos;
    Vector3 shakeOffset;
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
            // Each frame takes the last frame's random offset off and puts a fresh one on, so the
            // shield shakes around its place (where the guard may move it meanwhile) and the
            // jitter does not build on itself.
            Vector3 offset = new Vector3(UnityEngine.Random.Range(-0.05f, 0.05f), UnityEngine.Random.Range(-0.06f, 0.06f));
            transform.position += offset - shakeOffset;
            shakeOffset = offset;
        }

        // After 0.5 s of shaking the timer resets, so the next hit shakes for the full time again,
        // and the last offset comes off.
        if (currentShakeTime >= maxShakeTime)
        {
            currentShakeTime = 0;
            Shaking = false;
            transform.position -= shakeOffset;
            shakeOffset = Vector3.zero;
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
