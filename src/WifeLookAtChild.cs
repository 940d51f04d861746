using UnityEngine;

public class WifeLookAtChild : MonoBehaviour {
    
    public GameObject child;

    // Update is called once per frame
    void Update () {

        // Flips the sprite horizontally to face the child: scale x is 1 when the child is to the
        // right and -1 otherwise.
        transform.localScale = (child.transform.position.x > transform.position.x) ? new Vector2(1.0f, 1.0f) : new Vector2(-1.0f, 1.0f);
    }
}
