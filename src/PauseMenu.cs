using UnityEngine;

/// <summary>
/// On the main camera: Escape pauses the game and shows the pause panel, Escape again resumes.
/// The end screen disables it, so a dead player cannot resume.
/// </summary>
public class PauseMenu : MonoBehaviour {
	public GameObject PausePanel;
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			bool paused = !PausePanel.activeSelf;
			PausePanel.SetActive(paused);
			Time.timeScale = paused ? 0f : 1f;
		}
	}
}
