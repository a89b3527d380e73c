using UnityEngine;

namespace WhiteCat
{
	/// <summary>
	/// Time line
	/// </summary>
	public enum TimeLine
	{
		/// <summary>
		/// Use Time.time or Time.deltaTime
		/// </summary>
		Normal,
		/// <summary>
		/// Use Time.unscaledTime or Time.unscaledDeltaTime, unaffected by pause
		/// </summary>
		Unscaled
	}
}
