// Stand-in for Unity Standard Assets' CrossPlatformInputManager (Standard Assets are not on this machine): virtual
// axes and buttons the host sets. SetAxis holds a value until changed; SetButtonDown makes GetButtonDown true until
// the host ends the frame with EndFrame.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<string> down = new HashSet<string>();

		public static float GetAxis(string name)
		{
			return axes.ContainsKey(name) ? axes[name] : 0f;
		}

		public static bool GetButtonDown(string name)
		{
			return down.Contains(name);
		}

		public static void SetAxis(string name, float value)
		{
			axes[name] = value;
		}

		public static void SetButtonDown(string name)
		{
			down.Add(name);
		}

		// Host: called after each frame, so a button press lasts one frame.
		public static void EndFrame()
		{
			down.Clear();
		}
	}
}
