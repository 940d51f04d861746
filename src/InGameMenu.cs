/*
 * Handles the in-game menu and options panel: buttons that resume, go to the shop, save and quit,
 * heal the player or surrender online, plus sliders for music, sound, vibration and joystick size
 * stored in GameManager. Pausing sets Time.timeScale to 0, GameManager.gameIsPaused and
 * AudioListener.pause together and writes PAUSED into the ACTION text. Every button that loads a
 * scene first sets timeScale back to 1. Pause, UnPause, MakeEnemyRankVisible and
 * GetCantGiveUpMessage can also be triggered by the notifications registered in Start, and scene
 * choices depend on GameManager.IsGameModeColiseum.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameMenu : MonoBehaviour {

    public Text CantGiveUpMessage;
    public GameObject PanelOptions;

    public void Start() {
        GameManager.Notifications.AddListener(this, "GetCantGiveUpMessage");
        GameManager.Notifications.AddListener(this, "MakeEnemyRankVisible");
        GameManager.Notifications.AddListener(this, "Pause");
        GameManager.Notifications.AddListener(this, "UnPause");
    }
    
    public void MakeEnemyRankVisible(object sender) {
        // GameObject.Find only returns active objects, so EnemyRank must be active with just its
        // Text component hidden; the rank text is set before the component is enabled.
        GameObject.Find("EnemyRank").GetComponent<Text>().text = GameObject.Find("Enemy").GetComponent<EnemyBase>().enemyRank.ToString();
        GameObject.Find("EnemyRank").GetComponent<Text>().enabled = true;
    }

    public void GetCantGiveUpMessage() {

        // The random message, chosen by current scene, chapter and enemy index, goes in the
        // argument position that other PostNotification calls here fill with this.
        GameManager.Notifications.PostNotification(Messages.GetRandomGameOverMessage(GameManager.Scene, GameManager.Chapter, GameManager.EnemyCurrentIndex), "GameOverMessage");
    }

    public void ButtonContinue() {

        if (!GameManager.SFXOFF) {
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordHitsShield2"), transform.position);
        }

        CantGiveUpMessage.enabled = false;
        // timeScale persists across scene loads, so it is reset to 1 before loading; otherwise a
        // paused menu would leave the next scene frozen.
        Time.timeScale = 1;
        this.GetComponent<Canvas>().enabled = false;
        if (!GameManager.IsGameModeColiseum) {
            Application.LoadLevel("PLAYERVSENEMYATKDEF");
        } else {
            Application.LoadLevel("COLISEUM");
        }
    }

    public void ButtonGotoShop() {

        if (!GameManager.SFXOFF) {
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/MenuOption"), transform.position);
        }

        CantGiveUpMessage.enabled = false;
        Time.timeScale = 1;
        if (!GameManager.IsGameModeColiseum) {
            Application.LoadLevel("ARMSANDARMORSHOP");
        } else {
            Application.LoadLevel("COLISEUMSHOP");
        }
    }

    public void ButtonSaveExit() {

        Time.timeScale = 1;

        if (!GameManager.IsGameModeColiseum) {
            // With, say, 5 enemies, an index of 5 or more is past the last one, and in that case
            // NextScene is posted before the story data is saved.
            if (GameManager.EnemyCurrentIndex >= GameManager.EnemiesArray.Length) {
                GameManager.Notifications.PostNotification(this, "NextScene");
            }
            GameDataManager.SaveGameData();
        } else {
            GameDataManager.SaveColiseumData();
        }

        Application.LoadLevel("COVERANDMAINMENU");
    }

    public void Options() {

        // Toggled first because the GameObject.Find calls below only find active objects, so the
        // sliders can be located only while the panel is shown.
        PanelOptions.SetActive(!PanelOptions.activeInHierarchy);

        if (PanelOptions.activeInHierarchy) {
            Pause();
        } else {
            UnPause();
        }

        if (PanelOptions.activeInHierarchy) {
            // The && short-circuit means PhotonNetwork.room is only read in the MULTIPLAYER scene;
            // with one or no player left the button label becomes LEAVE ARENA.
            if (Application.loadedLevelName == "MULTIPLAYER" && PhotonNetwork.room.playerCount <= 1) {
            	PanelOptions.transform.Find("ButtonSaveExit").transform.Find("Text").GetComponent<Text>().text = "LEAVE ARENA";
            }
            // Music, sound and vibration flags are shown as slider 0 for off and 1 for on; the
            // vibration slider is not touched in MULTIPLAYER.
            GameObject.Find("SliderBGM").GetComponent<Slider>().value = GameManager.BGMOFF ? 0 : 1;
            GameObject.Find("SliderSFX").GetComponent<Slider>().value = GameManager.SFXOFF ? 0 : 1;
            if (Application.loadedLevelName != "MULTIPLAYER") {
            	GameObject.Find("SliderVIBRATE").GetComponent<Slider>().value = GameManager.VIBRATEOFF ? 0 : 1;
            }
            GameObject.Find("SliderSIZE").GetComponent<Slider>().value = GameManager.JoystickSize;
        }
    }

    public void Pause() {
        Time.timeScale = 0;
        GameManager.gameIsPaused = true;
        AudioListener.pause = GameManager.gameIsPaused;
        GameObject.Find("ACTION").GetComponent<GUIText>().text = "PAUSED";
    }

    /// <summary>
    /// Ignored while options are open so the panel's pause is not undone. gameIsPaused follows
    /// the toggle both ways.
    /// </summary>
    public void PauseUnpause() {

        if (PanelOptions.activeInHierarchy) {
            return;
        }

        // Any scale other than exactly 1 counts as paused here, so both 0 and, for example, 0.5
        // resume to 1.
        Time.timeScale = Time.timeScale == 1 ? 0 : 1;
        GameManager.gameIsPaused = Time.timeScale == 0;
        AudioListener.pause = Time.timeScale == 0 ? true : false;
        if (Time.timeScale == 0) {
            GameObject.Find("ACTION").GetComponent<GUIText>().text = "PAUSED";
        } else {
            GameObject.Find("ACTION").GetComponent<GUIText>().text = string.Empty;
        }
    }

    public void UnPause() {
        Time.timeScale = 1;
        GameManager.gameIsPaused = false;
        AudioListener.pause = GameManager.gameIsPaused;
        GameObject.Find("ACTION").GetComponent<GUIText>().text = string.Empty;
    }

    public void BGMONOFF() {
        // Only a value of exactly 0 means off; any other slider position turns music on and posts
        // UnmuteBGM.
        GameManager.BGMOFF = GameObject.Find("SliderBGM").GetComponent<Slider>().value == 0f ? true : false;

        if (GameManager.BGMOFF) {
            GameManager.Notifications.PostNotification(this, "MuteBGM");
        } else {
            GameManager.Notifications.PostNotification(this, "UnmuteBGM");
        }
    }

    public void SFXONOFF() {
        GameManager.SFXOFF = GameObject.Find("SliderSFX").GetComponent<Slider>().value == 0f ? true : false;
    }

    public void VIBRATEONOFF() {
        GameManager.VIBRATEOFF = GameObject.Find("SliderVIBRATE").GetComponent<Slider>().value == 0f ? true : false;
    }

    public void ChangeJoystickSize() {
        // The cast truncates, so 1.7 becomes 1; CheckJoystickSize handles only 0, 1 and 2 and
        // leaves the images unchanged for other values.
        GameManager.JoystickSize = (int) GameObject.Find("SliderSIZE").GetComponent<Slider>().value;
        CheckJoystickSize();
    }

    private void CheckJoystickSize() {
        
        Image BG = GameObject.Find("BGJoystick").GetComponent<Image>();
        Image Bar = GameObject.Find("MobileJoystick").GetComponent<Image>();
        
        // Each size sets both images together, for example size 1 gives BGJoystick 150 by 150 and
        // MobileJoystick 110 by 110.
        switch (GameManager.JoystickSize) {
            case 0:
                BG.rectTransform.sizeDelta = new Vector2(135, 135);
                Bar.rectTransform.sizeDelta = new Vector2(90, 90);
                break;
            case 1:
                BG.rectTransform.sizeDelta = new Vector2(150, 150);
                Bar.rectTransform.sizeDelta = new Vector2(110, 110);
                break;
            case 2:
                BG.rectTransform.sizeDelta = new Vector2(200, 200);
                Bar.rectTransform.sizeDelta = new Vector2(150, 150);
                break;
            default:
                break;
        }
    }

    public void ButtonOkPanelOptions() {
        PanelOptions.SetActive(false);
        UnPause();
    }

    public void ButtonSurrenderMultiplayer() {
        // Closing options first also resumes time and audio before any scene load or network call.
        ButtonOkPanelOptions();

        GameObject[] allPlayers = GameObject.FindGameObjectsWithTag("Player");

        foreach (GameObject pl in allPlayers) {
            if (pl.GetComponent<PlayerBase>().isControllable) {

                if (PhotonNetwork.room.playerCount <= 1) {
                    GameObject.Find("Player1").SetActive(false);
                    PhotonNetwork.Disconnect();

                    // Alone in the room, the player disconnects and the scene one build index
                    // earlier is loaded, with no coins or results exchanged.
                    Application.LoadLevel(Application.loadedLevel-1);
                } else {
                    GameManager.LeavingRoomFromSurrender = true;

                    float bonusCoinsRandom = Random.Range(0.25f, 0.5f);
                    // Bonus is a random 25 to 50 percent of current coins, rounded up: with 100
                    // coins and 0.301 it is ceil(30.1) = 31. The same amount goes to the local
                    // CombatLose and, by RPC, to every other client's CombatWin with the surrender
                    // reason.
                    int bonusCoins = Mathf.CeilToInt(bonusCoinsRandom * GameManager.Coins);
                            
                    pl.GetComponent<PlayerBaseNetwork>().CombatLose(bonusCoins);
                    pl.GetComponent<PhotonView>().RPC("CombatWin", PhotonTargets.Others, bonusCoins, "Opponent Surrendered");
                }
            }
        }        
    }

    public void ButtonHeal() {
        GameObject cur = GameObject.Find("Player");
        
        // The chained assignment sets all three armor flags to true before GetArmor runs.
        cur.GetComponent<PlayerBase>().hasHelmetArmor = cur.GetComponent<PlayerBase>().hasTorsoArmor = cur.GetComponent<PlayerBase>().hasLegsArmor = true;
        cur.GetComponent<PlayerBase>().GetArmor();

        if (!GameManager.SFXOFF) {
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/EquipArmor"), transform.position);
        }
        
        // Lives are restored before the three ChangeLifeMetersScaleColor calls, so the texts are
        // refreshed from the full values.
        cur.GetComponent<PlayerBase>().lifeUp = cur.GetComponent<PlayerBase>().lifeMaxUp;
        cur.GetComponent<PlayerBase>().lifeMed = cur.GetComponent<PlayerBase>().lifeMaxMed;
        cur.GetComponent<PlayerBase>().lifeDwn = cur.GetComponent<PlayerBase>().lifeMaxDwn;
        cur.GetComponent<PlayerBase>().ChangeLifeMetersScaleColor(cur.transform.Find("LifeTexts").transform.Find("LifeUpText").GetComponent<Text>(),
            cur.GetComponent<PlayerBase>().lifeUp, cur.GetComponent<PlayerBase>().lifeMaxUp, false);
        cur.GetComponent<PlayerBase>().ChangeLifeMetersScaleColor(cur.transform.Find("LifeTexts").transform.Find("LifeMedText").GetComponent<Text>(),
            cur.GetComponent<PlayerBase>().lifeMed, cur.GetComponent<PlayerBase>().lifeMaxMed, false);
        cur.GetComponent<PlayerBase>().ChangeLifeMetersScaleColor(cur.transform.Find("LifeTexts").transform.Find("LifeDwnText").GetComponent<Text>(),
            cur.GetComponent<PlayerBase>().lifeDwn, cur.GetComponent<PlayerBase>().lifeMaxDwn, false);
	}
}
