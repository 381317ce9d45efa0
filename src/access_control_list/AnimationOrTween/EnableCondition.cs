using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Simple enum + flags used by Tween components.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
