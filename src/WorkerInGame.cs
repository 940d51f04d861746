using UnityEngine;
using System.Collections; // required for Coroutines

using UnityEngine.UI; // requird for Text objects

// script put on gameobject "SpawnController" in the arena scene
public class WorkerInGame : Photon.MonoBehaviour
{
    public Transform playerPrefab; // spawn postion for instantiation

    public Text disconnectTextMessage; // show text when the opponent leaves the fight

	private string spriteBackgrounName; // string (to export in a PunRPC call) with background image used in multiplayer

    // Use this for initialization
    public void Awake()
    {
        // If the scene is opened without a Photon connection, go back to the menu and skip all
        // spawning.
        if (!PhotonNetwork.connected)
        {
            Application.LoadLevel(WorkerMenu.SceneNameMenu); // workaround to start on WorkerMenu
            return;
        }

        // --- MASTER
        if (PhotonNetwork.isMasterClient)
        {
            // 'correct' player network instantiate player 1
            GameObject player1 = PhotonNetwork.Instantiate("Player/Player", playerPrefab.transform.position, Quaternion.identity, 0);
            // The master always plays on the left at the prefab spot; the client spawns at x = 7
            // and is mirrored.
            player1.name = "Player1";

            // master sends its background image to the client
            Backgrounds.SetBackdrop();
            spriteBackgrounName = GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite.name;
            // A buffered RPC, so a client that joins later still receives the master's background.
            photonView.RPC("GetBackgroundFromMaster", PhotonTargets.OthersBuffered, spriteBackgrounName);

        }

        // --- CLIENT
        else
        {
            // player2 network instantiate player 2
            GameObject player2 = PhotonNetwork.Instantiate("Player/Player", new Vector3(7f, playerPrefab.transform.position.y, playerPrefab.transform.position.z), Quaternion.identity, 0);
            player2.name = "Player2";

            // mirror player2 in x axis
            player2.transform.localScale = new Vector3(-1f, 1f, 1f);
            // The life texts are flipped back so they stay readable after the parent was mirrored.
            player2.transform.Find("LifeTexts").transform.localScale = new Vector3(-1f, 1f, 1f);

            // change alignment of this player2's life texts to the opposite of player1's
            player2.transform.Find("LifeTexts").transform.Find("LifeUpText").GetComponent<Text>().alignment = TextAnchor.UpperLeft;
            player2.transform.Find("LifeTexts").transform.Find("LifeMedText").GetComponent<Text>().alignment = TextAnchor.UpperLeft;
            player2.transform.Find("LifeTexts").transform.Find("LifeDwnText").GetComponent<Text>().alignment = TextAnchor.UpperLeft;

			// client uses this RPC call to start the music on both players at the same time
			photonView.RPC("PlayMusicSynched", PhotonTargets.All);
        }

        // ---- both player1 and player2 share this code
        GameObject.Find("DamagePoints").GetComponent<Text>().text = PhotonNetwork.room.name;

        InitialiazeInstances();

        Time.timeScale = 1f;
    }

    private void InitialiazeInstances()
    {
        GameManager.sparksFromPlayer = Instantiate(Resources.Load<GameObject>("Sparks/Sparks"));
        GameManager.sparksFromEnemy = Instantiate(Resources.Load<GameObject>("Sparks/Sparks"));
        GameManager.sparksFromPlayer.name = "sparksFromPlayer";
        GameManager.sparksFromEnemy.name = "sparksFromEnemy";

        GameManager.statusTextFromPlayer = (GameObject)Instantiate(Resources.Load<GameObject>("UI/DamagePlayer"), new Vector3(-10, -10, 0), Quaternion.identity);
        GameManager.statusTextFromEnemy = (GameObject)Instantiate(Resources.Load<GameObject>("UI/DamageEnemy"), new Vector3(-10, -10, 0), Quaternion.identity);
        GameManager.statusTextFromPlayer.name = "statusTextFromPlayer";
        GameManager.statusTextFromEnemy.name = "statusTextFromEnemy";
    }

    // sets the background image chosen by the master client
	[PunRPC]
	public void GetBackgroundFromMaster(string spriteBackgrounName)
	{
		Backgrounds.ChangeBackgroundSprite(spriteBackgrounName);
	}

    [PunRPC]
    public void PlayMusicSynched()
    {
        if (GameManager.BGMOFF == false)
        {
            GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// method called when the master client disconnects (usually)
    /// in this game, master client shouldn't be switched in a fight (rpc calls depend on it)
    /// </summary>
    /// <param name="player"></param>
    public void OnMasterClientSwitched(PhotonPlayer player)
    {
        Debug.Log("OnMasterClientSwitched: " + player);

        string message;
        InRoomChat chatComponent = GetComponent<InRoomChat>();  // if we find a InRoomChat component, we print out a short message

        if (chatComponent != null)
        {
            // to check if this client is the new master...
            if (player.isLocal)
            {
                message = "You are Master Client now.";
            }
            else
            {
                message = player.name + " is Master Client now.";
            }

            chatComponent.AddLine(message); // the printed message
        }

        // Any master switch ends the match, since the RPC flow depends on the original master.
        PhotonNetwork.Disconnect();
    }

    // called when the local player has left the room
    public void OnLeftRoom()
    {
        Debug.Log("OnLeftRoom (local)");
        Application.LoadLevel(WorkerMenu.SceneNameMenu);
    }

    // load the main lobby scene after disconnecting
    public void OnDisconnectedFromPhoton()
    {
        Debug.Log("OnDisconnectedFromPhoton");
        Application.LoadLevel(WorkerMenu.SceneNameMenu);
    }

    // logs who instantiated a networked object
    public void OnPhotonInstantiate(PhotonMessageInfo info)
    {
        Debug.Log("OnPhotonInstantiate " + info.sender);    // you could use this info to store this or that player's info
    }

    // on player connecting to the room
    public void OnPhotonPlayerConnected(PhotonPlayer player)
    {
        Debug.Log("OnPhotonPlayerConnected: " + player);
    }

    // on player disconnecting from the room
    public void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {
        Debug.Log("OnPlayerDisconneced: " + player);

        // A win is counted only when the opponent left without surrendering; an empty message
        // means no result has been shown yet, so it is counted once.
        if ( player.ID != PhotonNetwork.player.ID && GameManager.LeavingRoomFromSurrender == false )
        {
            if (string.IsNullOrEmpty(disconnectTextMessage.text))
            {
                GameManager.MultiplayerWins++;
                GameManager.MultiplayerConsecutiveWins++;
                disconnectTextMessage.text = "Opponent Rage Quit";

                GameDataManager.SaveMultiplayerData();

                if (GameManager.SFXOFF == false)
                {
                    AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/Crowd1"), transform.position);
                }
            }
        }

        // Any opponent departure ends the session, and the surrender flag is reset for the next
        // match.
        if (player.ID != PhotonNetwork.player.ID)
        {
            GameManager.LeavingRoomFromSurrender = false;
            PhotonNetwork.LeaveRoom();
            PhotonNetwork.Disconnect();
        }


    }

    // punishment (if ever was meant to be applied)
    public IEnumerator WaitForReturnLobby()
    {
        GameManager.MultiplayerOpponentPunished = false;
        yield return new WaitForSeconds(4f);
        PhotonNetwork.Disconnect();
    }

    // don't call an app with online multiplayer without... an internet connection
    public void OnFailedToConnectToPhoton()
    {
        Debug.Log("OnFailedToConnectToPhoton");
        Application.LoadLevel(WorkerMenu.SceneNameMenu);
    }



}
