// The prefabs the scripts load from Resources, built in code: one helper builds a fighter, a table gives each
// prefab its values; and the kinds of art an untyped Resources.Load finds in a folder.
using UnityEngine;

namespace Example
{
	public static partial class Prefabs
	{
		public static void Register()
		{
			Resources.RegisterArt("SFX", typeof(AudioClip));
			Resources.RegisterArt("BGM", typeof(AudioClip));
			RegisterFighters();
			RegisterOnline();
		}

		// Each kept in the file of the scenes that first need them.
		static partial void RegisterFighters();
		static partial void RegisterOnline();
	}
}
