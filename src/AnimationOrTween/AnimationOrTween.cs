/*
 * Tween play settings; Direction and DisableCondition share signs: -1 for reverse, 0 for neither,
 * 1 for forward.
 */
using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction 
	{ 
		Reverse = -1, 
		Toggle = 0, 
		Forward = 1, 
	}

	public enum EnableCondition
	{ 
		DoNothing = 0, 
		EnableThenPlay = 1, 
		IgnoreDisabledState = 2, 
	}

	public enum DisableCondition
	{ 
		DisableAfterReverse = -1, 
		DoNotDisable = 0, 
		DisableAfterForward = 1, 
	}
}
