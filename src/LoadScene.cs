/*
 * Loads a scene by name: the first mission or the menu.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour {

	public void Load()
	{
		Application.LoadLevel("Mission1");
	}

	public void LoadMenu()
	{
		Application.LoadLevel("Menu");
	}
}
