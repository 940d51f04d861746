using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		// The fight stage (story PLAYERVSENEMYATKDEF and COLISEUM): Game spawns the line-up's enemies one after another.
		static void Fight()
		{
			GameObject cam = Camera();
			cam.AddComponent<AudioSource>();
			cam.AddComponent<CameraManager>();
			cam.AddComponent<MusicManager>();
			GameObject hud = Arena();
			Make("ParticleSystemRain").AddComponent<ParticleSystem>();
			Make("ParticleSystemFalls").AddComponent<ParticleSystem>();
			GameObject floor = Make("Floor");
			floor.tag = "Platform";
			floor.AddComponent<BoxCollider2D>().size = new Vector2(60, 2);
			Make("CoinMagnet").transform.position = new Vector3(-7, 4.5f, 0);
			Fighters.Player();

			foreach (string name in new[] { "CoinsText", "ChapterSceneText", "Difficulty", "DamagePoints", "KillsPoints" })
				Label(name, hud);
			Label("EnemyRank", hud).GetComponent<Text>().enabled = false;
			Make("FrameInput", hud).AddComponent<Image>();
			GameObject message = Label("Message", hud);
			message.AddComponent<Outline>();
			message.AddComponent<AutoType>();
			foreach (string name in new[] { "ButtonUp", "ButtonMed", "ButtonDwn" })
			{
				GameObject bar = Make("LifeBar", Make(name, hud));
				bar.AddComponent<SpriteRenderer>();
				bar.AddComponent<FillCircleBar>();
			}

			Game game = Make("Game").AddComponent<Game>();
			game.PanelRateUs = Make("PanelRateUs", hud, false);
			game.PanelRateUsYES = Make("PanelRateUsYES", hud, false);
			game.PanelRateUsNotReally = Make("PanelRateUsNotReally", hud, false);

			InGameMenuCanvas();

			// The scene-completed canvas: off until the player has walked off after the last enemy.
			GameObject done = Make("CanvasSceneCompleted");
			done.AddComponent<Canvas>().enabled = false;
			GameObject results = Make("SceneCompleted", done);
			results.AddComponent<SceneCompletedUI>();
			foreach (string row in new[] { "Upper", "Middle", "Lower" })
			{
				foreach (string name in new[] { "Label", "Damage", "Exec" })
					Label(row + name, results, name == "Label" ? row.ToUpper() : "");
				foreach (string name in new[] { "DamageFill", "DamageBG", "ExecFill", "ExecBG" })
					Make(row + name, results).AddComponent<Image>();
				Label("New" + row + "Damage", results);
				Label("New" + row + "Exec", results);
			}
			Label("TapToContinue", results, "Tap to continue").AddComponent<Animator>();
		}

		// What the fight stage and the online arena share: the backdrops Backgrounds sets, the ACTION line, and the HUD
		// with the joystick images the options resize. Returns the HUD.
		static GameObject Arena()
		{
			Make("Background").AddComponent<SpriteRenderer>();
			Make("Background2").AddComponent<SpriteRenderer>();
			Make("ACTION").AddComponent<GUIText>();
			GameObject hud = Make("Canvas");
			foreach (string name in new[] { "BGJoystick", "MobileJoystick" })
			{
				GameObject go = Make(name, hud);
				go.AddComponent<RectTransform>();
				go.AddComponent<Image>();
			}
			return hud;
		}
	}
}
