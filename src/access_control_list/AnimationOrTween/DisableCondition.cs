using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Simple enum + flags used by Tween components.
	/// </summary>

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
