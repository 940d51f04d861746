using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		// The in-game menu of a fight (story, coliseum, online): its canvas stays off until the player has fallen, then shows
		// the can't-give-up line. PanelOptions (the sliders, and the save-and-exit button whose label the arena changes) is
		// not under that canvas: it is shown during the fight while the canvas is off.
		public static void InGameMenuCanvas()
		{
			GameObject canvas = Make("CanvasInGameMenu");
			canvas.AddComponent<Canvas>().enabled = false;
			InGameMenu menu = canvas.AddComponent<InGameMenu>();
			GameObject cantGiveUp = Label("CantGiveUpMessage", canvas);
			cantGiveUp.AddComponent<AutoType>();
			menu.CantGiveUpMessage = cantGiveUp.GetComponent<Text>();

			menu.PanelOptions = Make("PanelOptions", null, false);
			OptionSliders(menu.PanelOptions, menu.BGMONOFF, menu.SFXONOFF, menu.VIBRATEONOFF, menu.ChangeJoystickSize);
			Button("ButtonSaveExit", menu.PanelOptions, "SAVE & EXIT");
		}
	}
}
