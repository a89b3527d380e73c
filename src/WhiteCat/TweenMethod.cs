using System;
using UnityEngine;

namespace WhiteCat
{
	public enum TweenMethod
	{
		/// <summary>
		/// Negative so it stays apart from the built-in curves that count up from 0.
		/// </summary>
		CustomCurve = -1,

		Linear,						// y = x
		Square, 					// y = x * x
		Random,						// y = Random.Next( 0, 1 )
		EaseIn,						// Start resistance from 0 - 0.5 - 1.0; End stops suddenly
		EaseOut,					// Popup easily 0 - 0.5 - 1.0; Tween end is resistant
		EaseInEaseOut,				// Start resistance then tween easily; End easily then resistant
		EaseInStrong,				// Stronger EaseIn
		EaseOutStrong,				// Stronger EaseOut
		EaseInEaseOutStrong,		// Stronger EaseInEaseOut
		BackInEaseOut,				// Back to begin value then popup easily; no finish resistance
		EaseInBackOut,				// Start with resistance; back to final value before finish
		BackInBackOut,				// Stronger BackInEaseOut and EaseInBackOut
		/// <summary>
		/// Example: d = 0.25 gives y = -0.5, d = 0.5 gives y = 0, d = 0.75 gives y = -0.5.
		/// </summary>
		Triangle,					// y = 2 * d - 1; when d > 0.5, y = 2 * (1-d) - 1; d in [0,1]
		Parabolic,					// Parabola line
		/// <summary>
		/// Example: x = 0 and x = 1 give y = 1; x = 0.5 gives y = 0.
		/// </summary>
		Bell,						// Bell curve line, y = 4 * (x * x - x) + 1
		/// <summary>
		/// Example: x = 0 gives y = 0, x = 0.25 gives y = 0.5, x = 0.5 gives y = 1.
		/// </summary>
		Sine,						// Sine curve, y = -0.5 * Mathf.Cos(2 * Mathf.PI * (x - 0.25f)) + 0.5f
	}
}
