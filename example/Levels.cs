// The game's levels laid out in code, as the engine's scenes would hold them, and registered with
// the Unity engine stand-in in build order: 0 Menu, 1 Mission1, 2 Survival.
using UnityEngine;
using UnityEngine.UI;
using Game;

public static class Levels
{
	/// <summary>Sets the host up as at the program's start and loads the level.</summary>
	public static void Start(string level, int? language)
	{
		// The list is rebuilt on every call, so each further Start (every test makes one) adds no
		// duplicate entries. Application.LoadLevel finds a name with FindIndex, which would land
		// on the first copy.
		Engine.Levels.Clear();
		Engine.Levels.Add(("Menu", Menu));
		Engine.Levels.Add(("Mission1", () => Battle(false)));
		Engine.Levels.Add(("Survival", () => Battle(true)));
		// A null language keeps whatever an earlier call stored, because PlayerPrefs holds its
		// values in a static dictionary for the life of the process.
		if (language != null) PlayerPrefs.SetInt("Language", language.Value);
		// Host state that an earlier run may have changed is put back: an 800x600 screen with the
		// pointer at its centre (400, 300), no keys held, and time running again after a pause or
		// a death set timeScale to 0.
		Screen.width = 800;
		Screen.height = 600;
		Input.mousePosition = new Vector3(400, 300, 0);
		Input.held.Clear();
		Time.timeScale = 1f;
		Engine.objects.Clear();
		// LoadLevel only records the index. The Frame call below runs the now empty scene and
		// builds the level at its end, so the level's Awake and Start wait for the next Frame.
		Application.LoadLevel(level);
		Engine.Frame();
	}

	static void Menu()
	{
		Make("LoadScene").AddComponent<LoadScene>();
	}

	static void Battle(bool survival)
	{
		// Both effects leave the scene at once and exist only as Instantiate clones, each with a
		// game_DestroyOnTime of 1 s.
		GameObject explosion = Effect("Explosion"), splash = Effect("BulletSplash");
		GameObject bullet = new GameObject("Bullet");
		bullet.AddComponent<object_Bullet>().Explosion = explosion;
		bullet.AddComponent<object_Parameters>().ObjectType = ObjectTypes.Bullet;
		Collider bulletCollider = bullet.AddComponent<Collider>();
		bulletCollider.radius = 0.3f;
		bulletCollider.isTrigger = true;
		// Prefab takes the template out of the scene, so it never moves or collides itself. Its
		// trigger sphere of radius 0.3 makes each clone's contact an OnTriggerEnter for both
		// sides.
		Engine.Prefab(bullet);

		GameObject player = Make("Player");
		object_Parameters playerParameters = player.AddComponent<object_Parameters>();
		playerParameters.ObjectTeam = Teams.Federation;
		playerParameters.Explosion = explosion;
		playerParameters.SHIT = new AudioClip { length = 2f };
		player_Controls controls = player.AddComponent<player_Controls>();
		controls.Bullet = bullet;
		// The muzzles are children of the player, 1.5 to either side and 2.5 ahead, so they follow
		// its position and turns.
		controls.ShootPositions = new[] { Make("ShootLeft", -1.5f, 0, 2.5f, player).transform, Make("ShootRight", 1.5f, 0, 2.5f, player).transform };
		player.AddComponent<AudioSource>();
		// This is a solid sphere of radius 1. Against a target's radius 3, centres closer than 4
		// units give both sides OnCollisionEnter.
		player.AddComponent<Collider>().radius = 1f;
		GameObject model = Make("Model", 0, 0, 0, player);
		model.AddComponent<AudioSource>().clip = new AudioClip { length = 0.2f };
		Make("Vent", 0, 0, -1, model).AddComponent<AudioSource>().clip = new AudioClip { length = 1f };
		Make("Smoke", 0, 0, -1, model).AddComponent<ParticleSystem>();

		// The camera rides behind and above the player as its child, and the tag lets Camera.main
		// find it.
		GameObject camera = Make("Main Camera", 0, 2, -7, player);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		GameObject pausePanel = Make("PausePanel");
		pausePanel.AddComponent<LoadScene>();
		// The panel starts inactive, which hides it from GameObject.Find and holds back its
		// LoadScene's Awake and Start. That is why PauseMenu keeps a direct reference to it.
		pausePanel.SetActive(false);
		camera.AddComponent<PauseMenu>().PausePanel = pausePanel;
		camera.AddComponent<game_DialogueSystem>();
		camera.AddComponent<game_CinematicSystem>().CinematicScenes.Add(new CinematicScene
		{
			Length = 3f,
			Dialogues = new[]
			{
				new DialogueInfo { TellerName = "Commander", TellerWords = "Pilot, StarAlliance fighters are right ahead of you. Shoot them down!", TellerVoice = new AudioClip { length = 1f } },
				new DialogueInfo { TellerName = "Pilot", TellerWords = "Understood.", TellerVoice = new AudioClip { length = 1f } },
			},
			CameraWays =
			{
				new CameraWay { Length = 1.5f, StartPosition = new Vector3(10, 5, 30), LookTarget = player.transform, RotationSpeed = 90f },
				new CameraWay { Length = 1.5f, MovingSpeed = new Vector3(0.1f, 0, 0), MovingIsLocal = true, LookTarget = player.transform, RotationSpeed = 90f },
			},
		});

		Make("GUI_Strokes").AddComponent<GUITexture>();
		GameObject dialogue = Make("GUI_Dialogue");
		dialogue.AddComponent<GUITexture>();
		Make("Dialogue_Avatar", 0, 0, 0, dialogue).AddComponent<GUITexture>();
		Make("Dialogue_Name", 0, 0, 0, dialogue).AddComponent<GUIText>();
		Make("Dialogue_Text", 0, 0, 0, dialogue).AddComponent<GUIText>();
		Make("Reticle").AddComponent<GUITexture>();
		Make("PeregrevFG").AddComponent<GUITexture>();
		Message("Tutorials", true, false, "Hold the left button to fire, Q and E to roll", "Левая кнопка - огонь, Q и E - крен");
		// The name must stay EnemyKilled, because MissionDestroyEnemies looks it up by that name
		// after each kill.
		Message("EnemyKilled", false, true, "Enemy destroyed", "Враг уничтожен");
		Message("GetToField", false, false, "Return to the battlefield!", "Вернитесь на поле боя!");
		GameObject endGame = Make("EndGame");
		endGame.AddComponent<GUITexture>();
		foreach ((string name, string text) in new[] { ("TextDied", "Вы погибли!"), ("TextOther", ""), ("ButtonSubmit", "Отправить счёт"), ("ButtonLeaderboard", "Рекорды"), ("ButtonQuit", "Выход"), ("ButtonRestart", "Заново") })
			Make(name, 0, 0, 0, endGame).AddComponent<GUIText>().text = text;

		GameObject objectives = Make("Objectives");
		objectives.AddComponent<Text>();
		if (survival)
		{
			Make("SurvivalManager").AddComponent<SurvivalCounter>().MissionObjGui = objectives;
		}
		else
		{
			GameObject manager = Make("MissionManager");
			manager.AddComponent<MissionManager>();
			MissionDestroyEnemies mission = manager.AddComponent<MissionDestroyEnemies>();
			// These counts match the targets built below: two of ObjectTypes.None and one Static.
			mission.enemiesCount = 2;
			mission.staticTargetsCount = 1;
			mission.MissionObjGui = objectives;
		}
		// Friends lists are one-sided. StarAlliance names Renegades, but there is no Renegades
		// team to name it back, and a test shows a Renegades object does not count StarAlliance as
		// a friend.
		Make("GameParameters").AddComponent<game_Parameters>().GameTeams = new[]
		{
			new Team { Name = "Federation", AssociatedWith = Teams.Federation, Friends = new[] { Teams.Federation, Teams.Neutral } },
			new Team { Name = "StarAlliance", AssociatedWith = Teams.StarAlliance, Friends = new[] { Teams.StarAlliance, Teams.Renegades } },
		};

		Target("Enemy1", 0, 0, 150, ObjectTypes.None, explosion, null);
		Target("Enemy2", 60, 10, 300, ObjectTypes.None, explosion, null);
		Target("Station", -80, 0, 450, ObjectTypes.Static, explosion, splash).AddComponent<RotateScript>().speed = 20;
	}

	/// <summary>
	/// The parent is set while the new object still sits at the origin, so the position given
	/// afterwards is local to that parent.
	/// </summary>
	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent?.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject Effect(string name)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<game_DestroyOnTime>().TimeToDestroy = 1f;
		return Engine.Prefab(go);
	}

	static void Message(string name, bool delayable, bool destroyedP, string engText, string rusText)
	{
		GameObject go = Make(name);
		go.AddComponent<GUIText>();
		gui_Text message = go.AddComponent<gui_Text>();
		message.Delayable = delayable;
		message.DestroyedP = destroyedP;
		message.EngText = engText;
		message.RusText = rusText;
		message.Delay = 4f;
	}

	static GameObject Target(string name, float x, float y, float z, ObjectTypes type, GameObject explosion, GameObject splash)
	{
		GameObject go = Make(name, x, y, z);
		object_Parameters parameters = go.AddComponent<object_Parameters>();
		parameters.ObjectTeam = Teams.StarAlliance;
		parameters.ObjectType = type;
		parameters.Explosion = explosion;
		parameters.BulletSplash = splash;
		go.AddComponent<Collider>().radius = 3f;
		return go;
	}
}
