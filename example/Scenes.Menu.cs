using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

namespace Example
{
	public static partial class Scenes
	{
		static void MainMenu()
		{
			GameObject cam = Camera(0, 0);
			cam.AddComponent<ColorCorrectionCurves>();
			GameObject canvas = Make("Canvas");
			canvas.AddComponent<Canvas>();
			CoverMenuCanvas menu = canvas.AddComponent<CoverMenuCanvas>();
			menu.rawImageBG = Make("RawImageBG", canvas, false);
			menu.rawImageBG.AddComponent<RawImage>();
			menu.rawImageFG = Make("RawImageFG", canvas, false);
			menu.rawImageFG.AddComponent<RawImage>();
			Label("Title", canvas, "GLADIATOR");
			menu.ServiceState = Label("ServiceState", canvas);

			menu.paneloptions = Make("PanelOptions", canvas);
			menu.continuebutton = Button("ButtonContinue", menu.paneloptions, "CONTINUE");
			menu.newgamebutton = Button("ButtonNewGame", menu.paneloptions, "NEW GAME");
			menu.colosseumbutton = Button("ButtonColosseum", menu.paneloptions, "COLISEUM");
			Button("ButtonMultiplayer", menu.paneloptions, "ONLINE ARENA");
			Button("ButtonGameOptions", menu.paneloptions, "OPTIONS");

			menu.panelnewgame = Make("PanelNewGame", canvas, false);
			Label("Question", menu.panelnewgame, "A saved game exists. Start a new game and lose it?");
			menu.yesbutton = Button("ButtonYES", menu.panelnewgame, "YES");
			menu.nobutton = Button("ButtonNO", menu.panelnewgame, "NO");

			menu.panelgamedifficulty = Make("PanelGameDifficulty", canvas, false);
			Button("ButtonEasy", menu.panelgamedifficulty, "EASY");
			Button("ButtonNormal", menu.panelgamedifficulty, "NORMAL");
			Button("ButtonHard", menu.panelgamedifficulty, "HARD");

			menu.panelcolosseum = Make("PanelColosseum", canvas, false);
			Label("Info", menu.panelcolosseum, "The coliseum opens when you reach chapter 4.");
			Button("ButtonOK", menu.panelcolosseum, "OK");

			menu.panelgameoptions = Make("PanelGameOptions", canvas, false);
			OptionSliders(menu.panelgameoptions, menu.BGMONOFF, menu.SFXONOFF, menu.VIBRATEONOFF, menu.ChangeJoystickSize);
			Button("ButtonDisconnect", menu.panelgameoptions, "DISCONNECT");
			Button("ButtonOkPanelOptions", menu.panelgameoptions, "OK");

			menu.paneldonations = Make("PanelDonations", canvas, false);
			Label("Donation1CostLabel", menu.paneldonations);
			Label("Donation2CostLabel", menu.paneldonations);
			Label("Donation3CostLabel", menu.paneldonations);
			menu.panelthankyou = Make("PanelThankYou", canvas, false);
			Label("ThankYou", menu.panelthankyou, "Thank you for your support!");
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
