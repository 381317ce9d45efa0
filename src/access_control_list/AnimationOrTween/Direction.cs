using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Simple enum + flags used by Tween Position.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
