// Stand-in for Photon Unity Networking's InRoomChat component (Photon is not on this machine): it prints the lines
// added to the room's chat.
using System;

public class InRoomChat : Photon.MonoBehaviour
{
	public void AddLine(string newLine)
	{
		Console.WriteLine("[Photon chat] " + newLine);
	}
}
