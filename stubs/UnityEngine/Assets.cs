// Stand-in for UnityEngine's art assets (Unity is not on this machine): Sprite, Texture, Texture2D, AudioClip, Font
// and Material carry no pixels or samples, only their name (Resources names a placeholder after its path); a
// Material also keeps the colour and float properties set on it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class AudioClip : Object
	{
	}

	public class Font : Object
	{
	}

	// A material keeps the colour and the float properties set on it.
	public class Material : Object
	{
		public Color color = Color.white;
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
	}
}
