using UnityEngine;

namespace WhiteCat
{
	/// <summary>
	/// Picks the Unity callback that advances the tween; FixedUpdate runs at the physics step rate.
	/// </summary>
	public enum UpdateMode
	{
		Update,			// Call in Update() or main thread's timer
		FixedUpdate,	// Call in FixedUpdate()
		LateUpdate		// Call in LateUpdate()
	}
}
