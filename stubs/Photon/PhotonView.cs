// Stand-in for Photon Unity Networking's PhotonView, Photon.MonoBehaviour, PunRPC, PhotonTargets, PhotonStream and
// PhotonMessageInfo (Photon is not on this machine). A view placed in a scene belongs to the master client; one made
// by PhotonNetwork.Instantiate belongs to the player who made it. RPC calls the [PunRPC] method of that name on the
// MonoBehaviours of the view's object: here for All; for Others and OthersBuffered it goes only to the remote player,
// who has no client here, so it is printed and not run.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}

public class PhotonView : Photon.MonoBehaviour
{
	public int viewID;
	// The owning player's ID; 0 for a scene view.
	public int ownerId;

	public bool isMine
	{
		get { return ownerId == 0 ? PhotonNetwork.isMasterClient : ownerId == PhotonNetwork.player.ID; }
	}

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		if (target == PhotonTargets.Others || target == PhotonTargets.OthersBuffered)
			PhotonNetwork.SentToOthers(methodName, parameters);
		else
			Run(methodName, parameters, true);
	}

	// Calls the method on each MonoBehaviour of this object that has it with as many parameters, as Messaging.Invoke
	// does (a method returning IEnumerator is started as a coroutine; an exception is reported).
	internal void Run(string methodName, object[] parameters, bool rpcOnly)
	{
		foreach (UnityEngine.MonoBehaviour m in GetComponents<UnityEngine.MonoBehaviour>())
		{
			MethodInfo method = Messaging.Find(m.GetType(), methodName,
				i => i.GetParameters().Length == parameters.Length && (!rpcOnly || i.IsDefined(typeof(PunRPC))));
			if (method != null)
				Messaging.Invoke(m, method, parameters);
		}
	}
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}

public enum PhotonTargets
{
	All,
	Others,
	OthersBuffered
}

public class PhotonStream
{
	readonly List<object> values = new List<object>();
	int read;

	public PhotonStream(bool isWriting)
	{
		this.isWriting = isWriting;
	}

	public bool isWriting { get; private set; }

	public void SendNext(object value)
	{
		values.Add(value);
	}

	public object ReceiveNext()
	{
		return values[read++];
	}
}

public class PhotonMessageInfo
{
	public PhotonPlayer sender;

	public PhotonMessageInfo(PhotonPlayer sender)
	{
		this.sender = sender;
	}
}
