/*
 * Skip-intro button: margin -4, then loads the versus scene directly.
 */
using UnityEngine;

public class IntroCanvas : MonoBehaviour {


    public void buttonSkipIntro()
    {
        GameManager.LeftMargin = -4f;
        Application.LoadLevel("PLAYERVSENEMYATKDEF");
    }
}
