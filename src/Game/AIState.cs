/*
 * Lists the AI behaviour states; Idle is zero, so it is the default value.
 */
using UnityEngine;

namespace Game
{
	public enum AIState
	{
		Idle,
		MoveWithoutTarget,
		MoveToTarget,
		MoveRandom,
	}
}
