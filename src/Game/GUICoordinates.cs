/*
 * Serializable holder of x, y and z coordinates kept as strings.
 */
using UnityEngine;

namespace Game
{
	[System.Serializable]
	public class GUICoordinates
	{
		public string x;
		public string y;
		public string z;
	}
}
