// Stand-in for Photon Unity Networking's PhotonNetwork (Photon and its servers are not on this machine): one local
// client. Connecting succeeds at once and joins the lobby; no other room is open, so JoinRandomRoom fails and CreateRoom makes a room
// with this client as master. The host adds or removes a remote opponent (AddRemotePlayer / RemoveRemotePlayer):
// its avatar "Player/Player" is instantiated here as not mine. Photon's callbacks (OnJoinedLobby, OnJoinedRoom,
// OnPhotonPlayerConnected, ...) are sent like SendMessage to every active object on the next frame, by a
// PhotonHandler object kept across scenes; while another player is in the room, the local client's views are
// serialized (OnPhotonSerializeView, writing) every frame. Nothing arrives from the remote player, who has no
// client here: RPCs sent to Others are printed, and the remote views never read a stream.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public static class PhotonNetwork
{
	static List<KeyValuePair<string, object>> pending = new List<KeyValuePair<string, object>>();
	static List<GameObject> remoteObjects = new List<GameObject>();
	static PhotonHandler handler;
	static PhotonPlayer remote;
	static int rooms;
	static int instantiated;

	public static bool connected { get; private set; }
	public static Room room { get; private set; }
	public static PhotonPlayer player { get; private set; } = new PhotonPlayer(1, "Player", true);
	public static string playerName { get { return player.name; } set { player.name = value; } }
	// The local client is always the master client of its room.
	public static bool isMasterClient { get { return room != null; } }
	public static PhotonPlayer[] playerList { get { return room != null ? room.players.ToArray() : new PhotonPlayer[0]; } }

	public static bool ConnectUsingSettings(string gameVersion)
	{
		connected = true;
		Console.WriteLine("[Photon] connected (version " + gameVersion + ")");
		Queue("OnJoinedLobby", null);
		return true;
	}

	public static bool JoinRandomRoom()
	{
		Console.WriteLine("[Photon] no open room to join");
		Queue("OnPhotonRandomJoinFailed", new object[] { (short)32760, "No match found" });
		return true;
	}

	public static bool CreateRoom(string roomName)
	{
		room = new Room(roomName ?? "Room " + (++rooms));
		room.players.Add(player);
		Console.WriteLine("[Photon] room \"" + room.name + "\" created, you are its master client");
		Queue("OnJoinedRoom", null);
		return true;
	}

	public static bool LeaveRoom()
	{
		if (room == null)
			return false;
		Console.WriteLine("[Photon] left room \"" + room.name + "\"");
		room = null;
		remote = null;
		Queue("OnLeftRoom", null);
		return true;
	}

	public static void Disconnect()
	{
		if (!connected)
			return;
		connected = false;
		room = null;
		remote = null;
		Console.WriteLine("[Photon] disconnected");
		Queue("OnDisconnectedFromPhoton", null);
	}

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		return Spawn(prefabName, position, rotation, player);
	}

	// The prefab's view carries the new owner and id while it is copied, so the copy's scripts see them in Awake.
	static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, PhotonPlayer owner)
	{
		GameObject prefab = Resources.Load<GameObject>(prefabName);
		PhotonView view = prefab.GetComponent<PhotonView>();
		int viewID = view.viewID, ownerId = view.ownerId;
		view.viewID = owner.ID * 1000 + (++instantiated);
		view.ownerId = owner.ID;
		GameObject go = (GameObject)Object.Instantiate(prefab, position, rotation);
		view.viewID = viewID;
		view.ownerId = ownerId;
		Messaging.Send(go, "OnPhotonInstantiate", new PhotonMessageInfo(owner), true);
		return go;
	}

	// Host: a remote opponent joins the room; its avatar is instantiated here, owned by it.
	public static PhotonPlayer AddRemotePlayer(string name)
	{
		remote = new PhotonPlayer(2, name, false);
		room.players.Add(remote);
		Console.WriteLine("[Photon] " + name + " joined the room");
		remoteObjects.Add(Spawn("Player/Player", Vector3.zero, Quaternion.identity, remote));
		Queue("OnPhotonPlayerConnected", remote);
		return remote;
	}

	// Host: the remote opponent leaves the room; its objects are destroyed.
	public static void RemoveRemotePlayer()
	{
		Console.WriteLine("[Photon] " + remote.name + " left the room");
		room.players.Remove(remote);
		foreach (GameObject go in remoteObjects)
			Object.Destroy(go);
		remoteObjects.Clear();
		Queue("OnPhotonPlayerDisconnected", remote);
		remote = null;
	}

	internal static void SentToOthers(string methodName, object[] parameters)
	{
		if (remote != null)
			Console.WriteLine("[Photon] RPC " + methodName + "(" + string.Join(", ", parameters) + ") sent to " + remote.name);
	}

	static void Queue(string method, object arg)
	{
		if (handler == null)
		{
			GameObject go = new GameObject("PhotonMono");
			Object.DontDestroyOnLoad(go);
			handler = go.AddComponent<PhotonHandler>();
		}
		pending.Add(new KeyValuePair<string, object>(method, arg));
	}

	// Delivers the callbacks queued before this frame; those queued meanwhile wait for the next one.
	internal static void Deliver()
	{
		int count = pending.Count;
		for (int i = 0; i < count; i++)
		{
			KeyValuePair<string, object> callback = pending[0];
			pending.RemoveAt(0);
			foreach (GameObject go in Engine.ActiveObjects())
				Messaging.Send(go, callback.Key, callback.Value, callback.Value != null);
		}
	}

	internal static void Serialize()
	{
		if (room == null || room.playerCount < 2)
			return;
		foreach (GameObject go in Engine.ActiveObjects())
			foreach (PhotonView view in go.GetComponents<PhotonView>())
				if (view.isMine)
					view.Run("OnPhotonSerializeView", new object[] { new PhotonStream(true), new PhotonMessageInfo(player) }, false);
	}
}

public class PhotonHandler : UnityEngine.MonoBehaviour
{
	void Update()
	{
		PhotonNetwork.Deliver();
	}

	void LateUpdate()
	{
		PhotonNetwork.Serialize();
	}
}

public class PhotonPlayer
{
	public int ID;
	public string name;
	public bool isLocal;

	public PhotonPlayer(int id, string name, bool isLocal)
	{
		ID = id;
		this.name = name;
		this.isLocal = isLocal;
	}

	public override string ToString()
	{
		return "#" + ID + " '" + name + "'";
	}
}

public class Room
{
	public string name;
	internal List<PhotonPlayer> players = new List<PhotonPlayer>();

	public Room(string name)
	{
		this.name = name;
	}

	public int playerCount { get { return players.Count; } }
}
