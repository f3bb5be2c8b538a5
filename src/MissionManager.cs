using UnityEngine;

public class MissionManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Despite the parameter name, this takes a build index, not a scene name.
	/// </summary>
	public void LoadLevel(int mainMenuSceneName)
	{
		Application.LoadLevel(mainMenuSceneName);
	}
}
