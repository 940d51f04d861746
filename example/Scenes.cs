// The scenes in build order, each built in code with only the objects, components, tags, inspector values and
// references that the game's scripts look up or dereference (no art, no layout beyond the positions they read).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		public static void Register()
		{
			Engine.RegisterScene("splash", Splash);
			Engine.RegisterScene("COVERANDMAINMENU", MainMenu);
			Engine.RegisterScene("INTROSTORYMODE", IntroStoryMode);
			Engine.RegisterScene("PLAYERVSENEMYATKDEF", Fight);
			Engine.RegisterScene("ARMSANDARMORSHOP", ArmsAndArmorShop);
			Engine.RegisterScene("COLISEUMSHOP", ColiseumShop);
			Engine.RegisterScene("COLISEUM", Fight);
			Engine.RegisterScene("ENDINGSTORYMODE", EndingStoryMode);
			Engine.RegisterScene("MULTIPLAYERLOBBY", MultiplayerLobby);
			Engine.RegisterScene("MULTIPLAYER", Multiplayer);
		}

		// Builds an object under a parent (or at the root), active or not.
		public static GameObject Make(string name, GameObject parent = null, bool active = true)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent.transform, false);
			go.SetActive(active);
			return go;
		}

		public static GameObject Label(string name, GameObject parent, string text = "")
		{
			GameObject go = Make(name, parent);
			go.AddComponent<Text>().text = text;
			return go;
		}

		// A UI button with the child Text the scripts read.
		public static GameObject Button(string name, GameObject parent, string text)
		{
			GameObject go = Make(name, parent);
			go.AddComponent<Image>();
			go.AddComponent<Button>();
			Label("Text", go, text);
			return go;
		}

		public static void Slider(string name, GameObject parent, float max, System.Action changed)
		{
			Slider s = Make(name, parent).AddComponent<Slider>();
			s.maxValue = max;
			s.onValueChanged.AddListener(v => changed());
		}

		// The options sliders of the main menu and the in-game menu, each wired to its handler.
		static void OptionSliders(GameObject panel, System.Action bgm, System.Action sfx, System.Action vibrate, System.Action size)
		{
			Slider("SliderBGM", panel, 1, bgm);
			Slider("SliderSFX", panel, 1, sfx);
			Slider("SliderVIBRATE", panel, 1, vibrate);
			Slider("SliderSIZE", panel, 3, size);
		}

		public static GameObject Camera(float x = 0)
		{
			GameObject cam = Make("Main Camera");
			cam.tag = "MainCamera";
			cam.transform.position = new Vector3(x, 0, -10);
			cam.AddComponent<Camera>();
			return cam;
		}

		static void Splash()
		{
			Make("SplashScreen").AddComponent<SplashScreen>();
		}
	}
}
