/*
 * Holds an object's health, team and type, and handles its death. TakeDamage lowers ObjectHealth.
 * Each Update, once health is at or below zero on a Destroyable object, it spawns Explosion,
 * reports StarAlliance losses to a MissionManager or SurvivalManager if present, and destroys the
 * object. For the object named Player it also lays out and localizes the EndGame screen in Start,
 * starts smoke below 50 health and counts survival time. When that object dies, it detaches the
 * camera, removes HUD objects, shows EndGame with a rank and freezes time.
 */
using UnityEngine;

namespace Game {
	public class object_Parameters : MonoBehaviour 
	{
		/// <summary>
		/// Entity's initial health.
		/// </summary>
		public float ObjectHealth = 100f;
		/// <summary>
		/// The team that the object belongs to.
		/// </summary>
		public Teams ObjectTeam;
		/// <summary>
		///  The type of the object.
		/// </summary>
		public ObjectTypes ObjectType;
		public GameObject Explosion;
		public GameObject BulletSplash;
		/// <summary>
		/// Can the entity be destroyed?
		/// </summary>
		public bool Destroyable = true;
		/// <summary>
		/// Seconds the Player has lived, added each Update and shown in whole minutes on death.
		/// </summary>
		private float _survived;
		public GameObject EndGame;
		private GameObject survivalManager;
		/// <summary>
		/// Set in Start when a SurvivalManager object exists; it chooses the kill-count ending over
		/// the time ending.
		/// </summary>
		private bool survival;
		public AudioClip SHIT;
		void Start() 
		{
			if (ObjectType == ObjectTypes.Bullet)
			{
				Transform Splash = transform.FindChild("Effect");
			}
			// Only the object named Player sets up the end screen: EndGame is found, laid out,
			// then hidden until death.
			if (this.gameObject.name == "Player")
			{
                survivalManager = GameObject.Find("SurvivalManager");
                if (survivalManager != null)
                    survival = true;
                else survival = false;
                EndGame = GameObject.Find("EndGame");
				// Centres a 400 by 400 pixel inset on screen; on a 1920x1080 screen its corner is
				// at 760, 340.
				EndGame.GetComponent<GUITexture>().pixelInset = new Rect(Screen.width / 2 - 200, Screen.height / 2 - 200, 400, 400);
				EndGame.transform.FindChild("TextDied").GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width / 2, Screen.height / 2 + 150);
				// Language 0 swaps in English text; any other value keeps the text already on the
				// object.
				if (PlayerPrefs.GetInt("Language") == 0)
				{
					EndGame.transform.FindChild("TextDied").GetComponent<GUIText>().text = "You died!";
				}
				EndGame.transform.FindChild("TextOther").GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width / 2, Screen.height / 2 + 100);
                // Submit and leaderboard buttons are only placed in survival mode.
                if (survival)
                {
                    EndGame.transform.FindChild("ButtonSubmit").GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width / 2, Screen.height / 2 - 25);
                    if (PlayerPrefs.GetInt("Language") == 0)
                    {
                        EndGame.transform.FindChild("ButtonSubmit").GetComponent<GUIText>().text = "Submit Your Score";
                    }
                    EndGame.transform.FindChild("ButtonLeaderboard").GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width / 2, Screen.height / 2 - 50);
                    if (PlayerPrefs.GetInt("Language") == 0)
                    {
                        EndGame.transform.FindChild("ButtonLeaderboard").GetComponent<GUIText>().text = "Leaderboard";
                    }
                }
                EndGame.transform.FindChild("ButtonQuit").GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width / 2, Screen.height / 2 - 100);
				if (PlayerPrefs.GetInt("Language") == 0)
				{
					EndGame.transform.FindChild("ButtonQuit").GetComponent<GUIText>().text = "Quit";
				}
                EndGame.transform.FindChild("ButtonRestart").GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width / 2, Screen.height / 2 - 75);
				if (PlayerPrefs.GetInt("Language") == 0)
				{
					EndGame.transform.FindChild("ButtonRestart").GetComponent<GUIText>().text = "Try again";
				}
				EndGame.SetActive(false);
			}
		}

		void Update() 
		{
			if (this.gameObject.name == "Player")
			{
				// Plays the Model/Smoke particles once health drops under 50; the isPlaying check
				// avoids restarting them every frame.
				if (ObjectHealth < 50 && !transform.FindChild("Model").FindChild("Smoke").GetComponent <ParticleSystem>().isPlaying )
				{
					transform.FindChild("Model").FindChild("Smoke").GetComponent <ParticleSystem>().Play();
				}
				_survived += Time.deltaTime;
			}
			if (Destroyable && ObjectHealth <= 0f) 
			{
				if (Explosion != null) 
				{
					Instantiate(Explosion, transform.position, Quaternion.identity);
				}
				if (this.gameObject.name == "Player")
				{
					// Unparenting keeps the main camera alive when the Player object is destroyed
					// below.
					Camera.main.transform.parent = null;
					Destroy(GameObject.Find("Reticle"));
					Destroy(GameObject.Find("PeregrevFG"));
					Destroy(GameObject.Find("Tutorials"));
					Destroy(GameObject.Find("EnemyKilled"));
					Destroy(GameObject.Find("GetToField"));

					Camera.main.GetComponent <AudioSource>().clip = SHIT;
					Camera.main.GetComponent <AudioSource>().Play();

                    Camera.main.GetComponent<PauseMenu>().enabled = false;
					EndGame.SetActive(true);
                    if (PlayerPrefs.GetInt("Language") == 0)
                    {
                        if (!survival)
                        {
                            string rankText = string.Empty;
                            // Ranks by whole minutes: 0-3 Novice, 4-6 Soldier, 7-12 Professional,
                            // 13 or more Veteran. For example, 400 seconds floors to 6, which
                            // gives Soldier.
                            if (Mathf.FloorToInt(_survived / 60) > -1) rankText = "Novice.";
                            if (Mathf.FloorToInt(_survived / 60) > 3) rankText = "Soldier.";
                            if (Mathf.FloorToInt(_survived / 60) > 6) rankText = "Professional.";
                            if (Mathf.FloorToInt(_survived / 60) > 12) rankText = "Veteran.";
                            EndGame.transform.FindChild("TextOther").GetComponent<GUIText>().text = "You survived " + Mathf.FloorToInt(_survived / 60) + " minutes." + "\n Your rank: " + rankText;
                        }
                        else
                        {
                            string rankText = string.Empty;
                            // Ranks by kills: under 5 Novice, 5-9 Soldier, 10-24 Professional, 25
                            // or more Veteran.
                            if (survivalManager.GetComponent<SurvivalCounter>().enemiesCount >= 0) rankText = "Novice.";
                            if (survivalManager.GetComponent<SurvivalCounter>().enemiesCount >= 5) rankText = "Soldier.";
                            if (survivalManager.GetComponent<SurvivalCounter>().enemiesCount >= 10) rankText = "Professional.";
                            if (survivalManager.GetComponent<SurvivalCounter>().enemiesCount >= 25) rankText = "Veteran.";
                            EndGame.transform.FindChild("TextOther").GetComponent<GUIText>().text = "You killed " + survivalManager.GetComponent<SurvivalCounter>().enemiesCount + " enemies.\nYour score: " + survivalManager.GetComponent<SurvivalCounter>().score +"\nYour rank: " + rankText;
                        }
                    }
					// A timeScale of zero stops deltaTime-driven motion and physics, freezing play
					// behind the end screen.
					Time.timeScale = 0f;
				}

				// Static StarAlliance objects count as mission targets; other StarAlliance objects
				// count as enemies for the mission and survival counters.
				if (ObjectTeam == Teams.StarAlliance && ObjectType == ObjectTypes.Static)
				{
					if (GameObject.Find("MissionManager") != null)
					{
						Destroy(gameObject);
						GameObject.Find("MissionManager").GetComponent<MissionDestroyEnemies>().StaticTargetDestroyed();
					}
				}

				if (ObjectTeam == Teams.StarAlliance && ObjectType != ObjectTypes.Static)
				{
					if (GameObject.Find("MissionManager") != null)
					{
						Destroy(gameObject);
						GameObject.Find("MissionManager").GetComponent<MissionDestroyEnemies>().enemyDestroyed();
					}
                    if (GameObject.Find("SurvivalManager") != null)
                    {
                        Destroy(gameObject);
                        GameObject.Find("SurvivalManager").GetComponent<SurvivalCounter>().enemyDestroyed();
                    }
				}
				// Every dead Destroyable object is destroyed here, even when no manager was found.
				Destroy(gameObject);
			}
		}
		
		/// <summary>
		/// Health is not clamped; death is checked in the next Update, and non-Destroyable objects
		/// keep losing health without dying.
		/// </summary>
		public void TakeDamage(float _damage)
		{
			ObjectHealth -= _damage;
		}
	}
}
