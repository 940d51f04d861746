/*
 * Builds the main menu: a camera with colour correction, a canvas whose CoverMenuCanvas is handed
 * every panel it switches between, and the music object last. Only the options panel with its
 * Continue button starts shown; the other panels start hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

namespace Example
{
	public static partial class Scenes
	{
		static void MainMenu()
		{
			GameObject cam = Camera();
			cam.AddComponent<ColorCorrectionCurves>();
			GameObject canvas = Make("Canvas");
			CoverMenuCanvas menu = canvas.AddComponent<CoverMenuCanvas>();
			menu.rawImageBG = Make("RawImageBG", canvas, false);
			menu.rawImageBG.AddComponent<RawImage>();
			menu.rawImageFG = Make("RawImageFG", canvas, false);
			menu.rawImageFG.AddComponent<RawImage>();
			menu.ServiceState = Label("ServiceState", canvas);

			menu.paneloptions = Make("PanelOptions", canvas);
			menu.continuebutton = Button("ButtonContinue", menu.paneloptions, "CONTINUE");
			menu.panelnewgame = Make("PanelNewGame", canvas, false);
			menu.panelgamedifficulty = Make("PanelGameDifficulty", canvas, false);
			menu.panelcolosseum = Make("PanelColosseum", canvas, false);

			menu.panelgameoptions = Make("PanelGameOptions", canvas, false);
			// The menu's own four handlers become the sliders' callbacks, as the fight's in-game
			// menu does with its own.
			OptionSliders(menu.panelgameoptions, menu.BGMONOFF, menu.SFXONOFF, menu.VIBRATEONOFF, menu.ChangeJoystickSize);
			// Host.Click maps GameCenterDisconnect to this button by name, so that command runs
			// only while this panel is shown.
			Button("ButtonDisconnect", menu.panelgameoptions, "DISCONNECT");

			menu.paneldonations = Make("PanelDonations", canvas, false);
			Label("Donation1CostLabel", menu.paneldonations);
			Label("Donation2CostLabel", menu.paneldonations);
			Label("Donation3CostLabel", menu.paneldonations);
			menu.panelthankyou = Make("PanelThankYou", canvas, false);
			menu.panelgamecenter = Make("PanelGameCenter", canvas, false);
			menu.panelmultiplayer = Make("PanelMultiplayer", canvas, false);
			menu.panelmultiplayerinfo = Make("PanelMultiplayerInfo", canvas, false);

			// After the canvas, so the menu has loaded the save (music off) when the music starts.
			GameObject music = Make("Music");
			music.AddComponent<AudioSource>();
			music.AddComponent<MusicManager>();
		}
	}
}
