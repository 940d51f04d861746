// Stand-in for Unity Standard Assets' ColorCorrectionCurves image effect (Standard Assets are not on this machine):
// it keeps whether it is on and its saturation; nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class ColorCorrectionCurves : MonoBehaviour
	{
		public float saturation = 1f;
	}
}
