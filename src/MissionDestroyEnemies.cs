/*
 * Counts down the enemies and static targets left, one per destroy message, and rewrites the Text
 * on MissionObjGui at start and after each kill. It reads Mission complete! once both counts are
 * zero or below, and each kill sends GetMessageNew to the active object named EnemyKilled.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionDestroyEnemies : MonoBehaviour {
	public int enemiesCount;
	public int staticTargetsCount;
	public GameObject MissionObjGui;
	// Use this for initialization
	void Start () { 
		ShowObjectives();
	}
	
	public void enemyDestroyed(){
		enemiesCount--;
		TargetDestroyed();
	}
	
	public void StaticTargetDestroyed(){
		staticTargetsCount--;
		TargetDestroyed();
	}
	
	void TargetDestroyed(){
		ShowObjectives();
		// The kill message is gone once the player has died.
		GameObject enemyKilled = GameObject.Find("EnemyKilled");
		if (enemyKilled != null)
			enemyKilled.SendMessage("GetMessageNew");
	}
	
	void ShowObjectives(){
		if (enemiesCount <= 0 && staticTargetsCount <= 0)
			MissionObjGui.GetComponent<Text>().text = "Mission complete!";
		else
			MissionObjGui.GetComponent<Text>().text = "Enemies left: " + enemiesCount + "\n" + "Targets left: " + staticTargetsCount;
	}
}
