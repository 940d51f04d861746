/*
 * Sets up the intro scene: it mutes its audio when background music is off, hides the skip button
 * until the intro has been watched, and reveals the HUD and attack buttons when their
 * notifications arrive.
 */
using UnityEngine;

public class GameIntro : MonoBehaviour {

	public GameObject HUD;
	public GameObject AtkButtons;

	void Start () {
		if (GameManager.BGMOFF) {
			GetComponent<AudioSource> ().mute = true;
		}

		GameManager.Notifications.AddListener (this, "ShowHUD");
		GameManager.Notifications.AddListener (this, "ShowAtkButtons");
        
        if(!PlayerPrefs.HasKey("AlreadyWatchedIntro") || PlayerPrefs.GetInt("AlreadyWatchedIntro") == 0)
            GameObject.Find("ButtonSkipIntro").SetActive(false);

	}

	void ShowHUD()
	{
		AtkButtons.SetActive (true);
		HUD.SetActive (true);
		GameObject.Find ("HUD Background").GetComponent<GUITexture> ().enabled = false;
	}

	void ShowAtkButtons()
	{
		// Only z changes, to 2; x and y are kept.
		AtkButtons.transform.position = new Vector3 (AtkButtons.transform.position.x,AtkButtons.transform.position.y, 2);
	}
}
