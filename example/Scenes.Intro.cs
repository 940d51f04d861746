using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		// The story intro: the family, the soldiers and the player (IntroActors), the camera that shakes, follows the
		// spear and pans to the fight, the joystick and the attack buttons shown when the player has entered, the
		// message the player's kneeling types, and the skip button.
		static void IntroStoryMode()
		{
			Camera(-3).AddComponent<CameraManager>();
			Make("VirtualJoystickRegion").AddComponent<VirtualJoystickRegion>();

			GameObject intro = Make("GameIntro");
			intro.AddComponent<AudioSource>();
			GameIntro gameIntro = intro.AddComponent<GameIntro>();
			gameIntro.HUD = Make("HUD", null, false);
			gameIntro.AtkButtons = Make("AtkButtons", null, false);
			AttackButton<btnUpAttack>("ButtonUp", gameIntro.AtkButtons);
			AttackButton<btnMedAttack>("ButtonMed", gameIntro.AtkButtons);
			AttackButton<btnDwnAttack>("ButtonDwn", gameIntro.AtkButtons);

			GameObject canvas = Make("IntroCanvas");
			GameObject message = Label("MessageText", canvas);
			message.AddComponent<Outline>();
			message.AddComponent<AutoType>();
			Button("ButtonSkipIntro", canvas, "SKIP INTRO").AddComponent<IntroCanvas>();

			IntroActors.Build();
		}

		// A touch button in the world: the script checks its tint and whether a touch falls on its collider.
		static void AttackButton<T>(string name, GameObject parent) where T : MonoBehaviour
		{
			GameObject button = Make(name, parent);
			button.AddComponent<SpriteRenderer>();
			button.AddComponent<BoxCollider2D>();
			button.AddComponent<T>();
		}
	}
}
