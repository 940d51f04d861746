// Stand-in for Unity's UI (UnityEngine.UI; Unity is not on this machine): Graphic, Text, Image, RawImage, Selectable,
// ColorBlock, Button, Slider, Outline and RectTransform. Nothing is drawn; each keeps what it would show. A slider's
// onValueChanged runs its listeners when its value changes.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
		public TextAnchor alignment { get; set; }
	}

	public class Image : Graphic
	{
		float fill = 1f;
		public Sprite sprite { get; set; }
		// Kept within 0..1.
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
	}

	public class RawImage : Graphic
	{
	}

	public struct ColorBlock
	{
		public Color disabledColor;
	}

	public class Selectable : Behaviour
	{
		public bool interactable { get; set; } = true;
		public ColorBlock colors { get; set; } = new ColorBlock { disabledColor = new Color(0.784f, 0.784f, 0.784f, 0.502f) };
	}

	public class Button : Selectable
	{
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }

		float current;
		public float maxValue { get; set; } = 1f;
		public SliderEvent onValueChanged { get; set; } = new SliderEvent();

		// Kept within 0..maxValue; a change runs the onValueChanged listeners.
		public float value
		{
			get { return current; }
			set
			{
				float v = Mathf.Clamp(value, 0f, maxValue);
				if (v == current) return;
				current = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class Outline : Behaviour
	{
		public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
	}
}

namespace UnityEngine
{
	// The transform of a UI element: a Transform with a size.
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
	}
}
