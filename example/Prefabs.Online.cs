// The online arena's avatar: the fighter with a Photon view and the network script.
using UnityEngine;

namespace Example
{
	public static partial class Prefabs
	{
		static partial void RegisterOnline()
		{
			Resources.RegisterPrefab("Player/Player", () =>
			{
				GameObject player = Fighters.Player();
				player.AddComponent<PhotonView>();
				player.AddComponent<PlayerBaseNetwork>();
				return player;
			});
		}
	}
}
