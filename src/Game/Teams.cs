/*
 * Lists the teams; None is zero, so it is the default, and is separate from Neutral.
 */
using UnityEngine;
namespace Game
{
	public enum Teams
	{
		None,
		Neutral,
		StarAlliance,
		Federation,
		Renegades,
	}
}
