using UnityEngine;

public class MissionManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void LoadLevel(int levelIndex)
	{
		Application.LoadLevel(levelIndex);
	}
}
