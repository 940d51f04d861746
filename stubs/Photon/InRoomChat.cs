// Stand-in for Photon Unity Networking's InRoomChat component (Photon is not on this machine): it keeps the lines
// added to the room's chat and prints them.
using System;
using System.Collections.Generic;

public class InRoomChat : Photon.MonoBehaviour
{
	public List<string> messages = new List<string>();

	public void AddLine(string newLine)
	{
		messages.Add(newLine);
		Console.WriteLine("[Photon chat] " + newLine);
	}
}
