using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		// The story's ending (ENDINGSTORYMODE): the player enters and kneels while the credits roll, then walks off to the
		// left; wife and child appear, and the main menu loads.
		static void EndingStoryMode()
		{
			Fighters.Player();

			GameObject child = Make("Child");
			child.transform.position = new Vector3(0, Fighters.Ground, 0);
			child.AddComponent<SpriteRenderer>().enabled = false;
			child.AddComponent<Animator>();
			child.AddComponent<ChildHavingFun>();
			GameObject wife = Make("Wife");
			wife.transform.position = new Vector3(2, Fighters.Ground, 0);
			wife.AddComponent<SpriteRenderer>().enabled = false;
			wife.AddComponent<WifeLookAtChild>().child = child;

			GameObject canvas = Make("Canvas");
			GameObject credits = Label("Credits", canvas, "GLADIATOR\n\nThank you for playing");
			credits.AddComponent<RectTransform>();
			MoveCredits move = canvas.AddComponent<MoveCredits>();
			move.creditsText = credits.GetComponent<Text>();
			canvas.AddComponent<EndingScreen>();
		}
	}
}
