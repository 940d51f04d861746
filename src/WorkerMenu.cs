using UnityEngine;

/// <summary>
/// The online lobby (scene MULTIPLAYERLOBBY): connects to Photon, joins any open room or opens one
/// when none is free, and loads the arena once inside a room. The arena comes back here when the
/// fight ends or the connection is lost.
/// </summary>
public class WorkerMenu : Photon.MonoBehaviour
{
    public static string SceneNameMenu = "MULTIPLAYERLOBBY";
    public static string SceneNameGame = "MULTIPLAYER";

    public void Start()
    {
        // Each client gets its own name: the arena tells the opponent apart from itself by name.
        PhotonNetwork.playerName = "Gladiator" + Random.Range(1000, 10000);
        PhotonNetwork.ConnectUsingSettings("1.0");
    }

    public void OnJoinedLobby()
    {
        PhotonNetwork.JoinRandomRoom();
    }

    public void OnPhotonRandomJoinFailed()
    {
        PhotonNetwork.CreateRoom(null);
    }

    public void OnJoinedRoom()
    {
        Application.LoadLevel(SceneNameGame);
    }
}
