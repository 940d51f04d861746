using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		// The in-game menu of a fight (story, coliseum, online): its canvas stays off until the player has fallen, then shows
		// the can't-give-up line and the continue / shop / save-and-exit buttons. The options button and PanelOptions sit on
		// a canvas of their own, drawn during the fight while the menu canvas is off.
		public static GameObject InGameMenuCanvas()
		{
			GameObject canvas = Make("CanvasInGameMenu");
			canvas.AddComponent<Canvas>().enabled = false;
			InGameMenu menu = canvas.AddComponent<InGameMenu>();
			GameObject cantGiveUp = Label("CantGiveUpMessage", canvas);
			cantGiveUp.AddComponent<Outline>();
			cantGiveUp.AddComponent<AutoType>();
			menu.CantGiveUpMessage = cantGiveUp.GetComponent<Text>();
			Button("ButtonContinue", canvas, "CONTINUE");
			Button("ButtonGotoShop", canvas, "SHOP");
			Button("ButtonSaveExit", canvas, "SAVE & EXIT");

			GameObject options = Make("CanvasOptions", canvas);
			options.AddComponent<Canvas>();
			Button("ButtonOptions", options, "OPTIONS");
			menu.PanelOptions = Make("PanelOptions", options, false);
			OptionSliders(menu.PanelOptions, menu.BGMONOFF, menu.SFXONOFF, menu.VIBRATEONOFF, menu.ChangeJoystickSize);
			Button("ButtonSaveExit", menu.PanelOptions, "SAVE & EXIT");
			Button("ButtonOkPanelOptions", menu.PanelOptions, "OK");
			return canvas;
		}
	}
}
