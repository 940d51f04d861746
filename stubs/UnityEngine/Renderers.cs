// Stand-in for UnityEngine's renderers and display components (Unity is not on this machine): Renderer,
// SpriteRenderer, ParticleRenderer, ParticleSystem, TextMesh, GUIText, GUITexture, Canvas, TextAnchor and the
// HideInInspector attribute. Nothing is drawn; each keeps what it would show, so the host can print it.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		[NonSerialized] Material instance;

		// The renderer's own material, made on first use.
		public Material material
		{
			get { return instance ?? (instance = new Material { name = name + " (Instance)" }); }
			set { instance = value; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;

		// A sprite is one unit square, scaled and centred with the object; no sprite gives an empty box.
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 size = sprite == null ? Vector3.zero : new Vector3(Math.Abs(s.x), Math.Abs(s.y), 0);
				return new Bounds(transform.position, size);
			}
		}
	}

	public class ParticleRenderer : Renderer
	{
	}

	// Counts the particles asked for; none are simulated.
	public class ParticleSystem : Component
	{
		public int particleCount { get; private set; }

		public void Play() { }
		public void Emit(int count) { particleCount += count; }
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	public class GUIText : Behaviour
	{
		public string text { get; set; } = "";
	}

	public class GUITexture : Behaviour
	{
		public Texture texture { get; set; }
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset { get; set; }
	}

	public class Canvas : Behaviour
	{
	}

	public enum TextAnchor { UpperLeft }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}
}
