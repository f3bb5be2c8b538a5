/*
 * Counts kills and score and writes both into the Text on MissionObjGui; each enemyDestroyed call
 * adds one kill and 50 points.
 */
using UnityEngine;
using UnityEngine.UI;

public class SurvivalCounter : MonoBehaviour {
	public int enemiesCount;
	public int score;
	public GameObject MissionObjGui;
	private Text MissionObjectivesText;
	// Use this for initialization
	void Start () { 
		
		// Shows the starting text, including zero kills.
		if(enemiesCount >= 0)	
			MissionObjGui.GetComponent<Text>().text = enemiesCount + " enemies killed\n" + "Score: " + score;
	}
	
	// Update is called once per frame
	void Update () { 
		// After Start, the label refreshes only once at least one kill is counted.
		if (enemiesCount > 0)
			MissionObjGui.GetComponent<Text>().text = enemiesCount + " enemies killed\n" + "Score: " + score;
	
    }
	
	public void enemyDestroyed(){
		enemiesCount++;
        score += 50;
	}
}
