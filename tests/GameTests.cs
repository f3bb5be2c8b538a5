using System.Linq;
using Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads a level of the start (example/) and runs it frame by frame through the stand-in.
public class GameTests
{
	/// <summary>
	/// Passing 0 rather than null overwrites a Language of 1 left by an earlier test.
	/// </summary>
	static void Load(string level, int language = 0) => Levels.Start(level, language);

	/// <summary>
	/// The keys stay held for every frame of the call. GetKeyDown compares each frame with the one
	/// before, so a key counts as newly pressed at most on the first frame, and only if the
	/// previous frame did not hold it.
	/// </summary>
	static void Run(int frames, params KeyCode[] held)
	{
		Input.held.Clear();
		Input.held.UnionWith(held);
		for (int i = 0; i < frames; i++) Engine.Frame();
	}

	static GameObject Find(string name) => GameObject.Find(name);
	static object_Parameters Params(string name) => Find(name).GetComponent<object_Parameters>();
	static string Shown(string name) => Find(name).GetComponent<GUIText>().text;
	static string Objectives() => Find("Objectives").GetComponent<Text>().text;
	static float Alpha(string name) => Find(name).GetComponent<GUIText>().color.a;
	static GameObject[] Clones(string name) => Engine.objects.Where(o => o.name == name + "(Clone)").ToArray();

	[Fact]
	public void ThePlaneFliesForwardAndRollsWithQ()
	{
		Load("Mission1");
		Transform player = Find("Player").transform;
		Vector3 start = player.position, forward = player.forward;
		Run(50);
		Vector3 moved = player.position - start;
		// Fifty frames are one second, in which the plane must cover 15 to 16 units along its
		// starting forward, with almost no sideways drift.
		Assert.InRange(Vector3.Dot(moved, forward), 15f, 16f);
		Assert.InRange(moved.sqrMagnitude - Vector3.Dot(moved, forward) * Vector3.Dot(moved, forward), -0.01f, 0.01f);
		Run(20, KeyCode.Q);
		Assert.InRange(player.up.x, -0.18f, -0.16f);
	}

	[Fact]
	public void MissionKillsLowerTheObjectivesAndFlashTheMessage()
	{
		Load("Mission1");
		Run(1);
		Params("Enemy1").TakeDamage(100f);
		Run(3);
		Assert.Equal("Enemies left: 1\nTargets left: 1", Objectives());
		Assert.True(Alpha("EnemyKilled") > 0f);
		Params("Station").TakeDamage(100f);
		Run(1);
		Assert.Equal("Enemies left: 1\nTargets left: 0", Objectives());
		Params("Enemy2").TakeDamage(100f);
		Run(1);
		Assert.Equal("Mission complete!", Objectives());
	}

	[Fact]
	public void EscapePausesAndResumesUntilThePlayerDies()
	{
		Load("Mission1");
		GameObject panel = Find("Main Camera").GetComponent<PauseMenu>().PausePanel;
		Run(1);
		Run(1, KeyCode.Escape);
		Vector3 paused = Find("Player").transform.position;
		// Escape was already held on the frame before, so these five frames raise no new press:
		// the game stays paused and the player does not move.
		Run(5, KeyCode.Escape);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(panel.activeSelf);
		Assert.True(paused == Find("Player").transform.position);
		Run(1);
		Run(1, KeyCode.Escape);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(panel.activeSelf);
		Params("Player").TakeDamage(9999f);
		Run(1);
		Run(1, KeyCode.Escape);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(panel.activeSelf);
	}

	[Fact]
	public void TheOpeningCinematicPlaysItsDialogueAndGivesTheCameraBack()
	{
		Load("Mission1");
		Transform camera = Find("Main Camera").transform;
		CinematicScene second = new CinematicScene { Length = 1f, Dialogues = new[] { new DialogueInfo { TellerName = "Commander", TellerWords = "Next." } } };
		camera.GetComponent<game_CinematicSystem>().CinematicScenes.Add(second);
		Run(1);
		Assert.Null(camera.parent);
		Assert.Null(Find("GUI_Dialogue"));
		Run(30);
		Assert.Equal("Commander", Shown("Dialogue_Name"));
		Assert.Equal("Pilot, StarAlliance fighters are right \nahead of you. Shoot them down!", Shown("Dialogue_Text"));
		Run(50);
		Assert.Equal("Pilot", Shown("Dialogue_Name"));
		Assert.Equal("Understood.", Shown("Dialogue_Text"));
		// At about 2.8 s into the scene the dialogue box is gone while the camera is still
		// detached. Twenty frames later, past the scene's 3 s, the camera is back on the player
		// and the added second scene is running.
		Run(60);
		Assert.Null(Find("GUI_Dialogue"));
		Assert.Null(camera.parent);
		Run(20);
		Assert.Equal(Find("Player").transform, camera.parent);
		Assert.Same(second, camera.GetComponent<game_CinematicSystem>().CurrentCinematicScene);
		Assert.Equal("Next.", Shown("Dialogue_Text"));
	}

	[Fact]
	public void HoldingFireShootsInTurnOncePerReloadAndOverheats()
	{
		Load("Mission1");
		player_Controls controls = Find("Player").GetComponent<player_Controls>();
		Run(151);
		Run(1, KeyCode.Mouse0);
		Assert.Equal(1.5f, Clones("Bullet").Single().transform.position.x, 3);
		// With fire held, the next shot comes 13 frames (0.26 s) after the first, from the other
		// muzzle at x -1.5.
		Run(12, KeyCode.Mouse0);
		Assert.Single(Clones("Bullet"));
		Run(1, KeyCode.Mouse0);
		Assert.Equal(-1.5f, Clones("Bullet").Last().transform.position.x, 3);
		Assert.InRange(controls.Peregrev, 0.049f, 0.051f);

		Run(12, KeyCode.Mouse0);
		// A heat of 0.98 puts the next frame of fire into overheat, and no shots follow for 30
		// frames. Cooling to 0.11 clears it within 25 frames, and one more bullet goes out.
		controls.Peregrev = 0.98f;
		Run(1, KeyCode.Mouse0);
		Assert.True(controls.Peregret);
		Run(30, KeyCode.Mouse0);
		Assert.Equal(3, Clones("Bullet").Length);
		controls.Peregrev = 0.11f;
		Run(25, KeyCode.Mouse0);
		Assert.False(controls.Peregret);
		Assert.Equal(4, Clones("Bullet").Length);
	}

	[Fact]
	public void BulletsDamageWhatTheyMeetAndExpire()
	{
		Load("Mission1");
		GameObject bullet = Find("Player").GetComponent<player_Controls>().Bullet;
		Object.Instantiate(bullet, new Vector3(0, 0, 140), Quaternion.identity);
		Object.Instantiate(bullet, Find("Station").transform.position, Quaternion.identity);
		Object.Instantiate(bullet, new Vector3(0, 100, 0), Quaternion.identity);
		Run(10);
		Assert.Equal(85f, Params("Enemy1").ObjectHealth);
		// The bullet's sphere (0.3) meets Enemy1's (3) when their centres are 3.3 apart, so the
		// explosion appears near z 150 - 3.3, about 146.7.
		Assert.Equal(147f - 1f / 3, Clones("Explosion").Single().transform.position.z, 1);
		Assert.Equal(85f, Params("Station").ObjectHealth);
		// The station, which has a BulletSplash, gets a splash and no second explosion. The one
		// bullet left is the one fired into empty space.
		Assert.Single(Clones("BulletSplash"));
		Assert.Single(Clones("Bullet"));
		Run(238);
		Assert.Single(Clones("Bullet"));
		// That bullet still exists after 248 frames and is gone by 253, a lifetime of about 5 s.
		Run(5);
		Assert.Empty(Clones("Bullet"));
	}

	[Fact]
	public void ObjectsWithNoHealthExplodeUnlessNotDestroyableAndThePlayerSmokes()
	{
		Load("Mission1");
		Run(1);
		Params("Enemy2").TakeDamage(100f);
		Params("Station").Destroyable = false;
		Params("Station").TakeDamage(200f);
		Params("Player").TakeDamage(40f);
		// The station marked not Destroyable survives 200 damage. For the player, 40 damage leaves
		// the smoke off, and 11 more switch it on.
		Run(1);
		Assert.Null(Find("Enemy2"));
		Assert.True(Clones("Explosion").Single().transform.position == new Vector3(60, 10, 300));
		Assert.NotNull(Find("Station"));
		Assert.False(Find("Smoke").GetComponent<ParticleSystem>().isPlaying);
		Params("Player").TakeDamage(11f);
		Run(1);
		Assert.True(Find("Smoke").GetComponent<ParticleSystem>().isPlaying);
	}

	[Fact]
	public void TheEndScreenShowsTheRankAndStopsTime()
	{
		Load("Mission1");
		Input.mousePosition = new Vector3(800, 300, 0);
		// 12000 frames are 240 s, which the end screen reports as 4 minutes.
		Run(12000);
		Params("Player").TakeDamage(9999f);
		Run(1);
		Assert.Equal(0f, Time.timeScale);
		Assert.Null(Find("Player"));
		Assert.Equal("You died!", Shown("TextDied"));
		Assert.Equal("You survived 4 minutes.\n Your rank: Soldier.", Shown("TextOther"));
		Assert.Equal("Try again", Shown("ButtonRestart"));
		Assert.Equal("Quit", Shown("ButtonQuit"));

		Load("Survival");
		Run(1);
		// Setting enemiesCount directly raises the count but not the score: five kills are shown
		// with a score of 50 from the one real kill, while two real kills give 100 in the survival
		// test.
		Find("SurvivalManager").GetComponent<SurvivalCounter>().enemiesCount = 4;
		Params("Enemy1").TakeDamage(100f);
		Run(1);
		Params("Player").TakeDamage(9999f);
		Run(1);
		Assert.Equal("You killed 5 enemies.\nYour score: 50\nYour rank: Soldier.", Shown("TextOther"));
		Assert.Equal("Submit Your Score", Shown("ButtonSubmit"));

		Load("Mission1", 1);
		Run(1);
		Params("Player").TakeDamage(9999f);
		Run(1);
		Assert.Equal("Вы погибли!", Shown("TextDied"));
		Assert.Equal("", Shown("TextOther"));
	}

	[Fact]
	public void LeavingTheFieldForEightSecondsDestroysThePlayer()
	{
		Load("Mission1");
		Transform player = Find("Player").transform;
		player.position = new Vector3(700, 0, 0);
		Run(300);
		Assert.True(Alpha("GetToField") >= 0.75f);
		player.position = new Vector3(0, 0, -300);
		Run(10);
		Assert.InRange(Alpha("GetToField"), 0.6f, 0.7f);
		player.position = new Vector3(0, 150, -300);
		// Out of the field again at (0, 150, -300), the player still exists after 390 frames (7.8
		// s) and is gone by 410 (8.2 s).
		Run(390);
		Assert.NotNull(Find("Player"));
		Run(20);
		Assert.Null(Find("Player"));
		Assert.True(Find("EndGame").activeSelf);
	}

	[Fact]
	public void ACollisionDestroysBothSides()
	{
		Load("Mission1");
		Run(1);
		// Centres 3.5 apart lie within the player's radius 1 plus the enemy's 3, so the next
		// physics step makes them collide.
		Find("Enemy2").transform.position = Find("Player").transform.position + new Vector3(0, 0, 3.5f);
		Run(2);
		Assert.Null(Find("Player"));
		Assert.Null(Find("Enemy2"));
	}

	[Fact]
	public void SurvivalKillsAddToTheCountAndScore()
	{
		Load("Survival");
		Run(1);
		Params("Enemy1").TakeDamage(100f);
		Run(1);
		Params("Enemy2").TakeDamage(100f);
		Run(2);
		Assert.Equal("2 enemies killed\nScore: 100", Objectives());
	}

	[Fact]
	public void TeamsAreFriendsByTheRequestersList()
	{
		Load("Mission1");
		game_Parameters teams = Find("GameParameters").GetComponent<game_Parameters>();
		GameObject player = Find("Player"), enemy = Find("Enemy1"), neutral = new GameObject("Neutral"), renegade = new GameObject("Renegade");
		neutral.AddComponent<object_Parameters>().ObjectTeam = Teams.Neutral;
		renegade.AddComponent<object_Parameters>().ObjectTeam = Teams.Renegades;
		Find("Station").tag = "StaticObject";
		Assert.True(teams.HaveInFriends(player, Find("Station")));
		Assert.True(teams.HaveInFriends(enemy, enemy));
		Assert.True(teams.HaveInFriends(player, neutral));
		Assert.False(teams.HaveInFriends(player, enemy));
		Assert.True(teams.HaveInFriends(enemy, renegade));
		// Friendship is read from the first object's team list: StarAlliance names Renegades, and
		// with no Renegades team nothing names StarAlliance back.
		Assert.False(teams.HaveInFriends(renegade, enemy));
	}

	[Fact]
	public void ATimedMessageAppearsInTheStoredLanguageThenFadesAway()
	{
		Load("Mission1", 1);
		// Enemy1 is removed so the player, flying straight ahead, does not reach it during the 715
		// frames.
		Object.Destroy(Find("Enemy1"));
		Run(195);
		Assert.Equal("", Shown("Tutorials"));
		// The message is hidden at 3.9 s and shown at 4.1 s, matching the 4 s Delay the level
		// gives every message, with the Russian text in upper case.
		Run(10);
		Assert.Equal(Find("Tutorials").GetComponent<gui_Text>().RusText.ToUpper(), Shown("Tutorials"));
		Run(100);
		Assert.InRange(Alpha("Tutorials"), 0.75f, 0.76f);
		Run(150);
		Assert.InRange(Alpha("Tutorials"), 0.5f, 0.74f);
		Run(260);
		Assert.Null(Find("Tutorials"));
		Assert.NotNull(Find("Player"));
	}

	[Fact]
	public void LevelsLoadByNameAndByIndex()
	{
		Load("Menu");
		Find("LoadScene").GetComponent<LoadScene>().Load();
		Run(1);
		Assert.Equal("Mission1", Application.loadedLevelName);
		Find("MissionManager").GetComponent<MissionManager>().LoadLevel(2);
		Run(1);
		Assert.NotNull(Find("SurvivalManager"));
		Find("Main Camera").GetComponent<PauseMenu>().PausePanel.GetComponent<LoadScene>().LoadMenu();
		Run(1);
		Assert.NotNull(Find("LoadScene"));
	}

	[Fact]
	public void TimedObjectsGoAndRotorsTurnBySpeedPerSecond()
	{
		Load("Menu");
		GameObject timed = new GameObject("Timed"), rotor = new GameObject("Rotor");
		timed.AddComponent<game_DestroyOnTime>().TimeToDestroy = 0.5f;
		rotor.AddComponent<RotateScript>().speed = 90;
		// The 0.5 s object outlives 24 frames (0.48 s) and is gone by 50. Those 50 frames at 90
		// degrees a second turn the rotor's forward from z to x, a quarter turn about y.
		Run(24);
		Assert.NotNull(Find("Timed"));
		Run(26);
		Assert.Null(Find("Timed"));
		Assert.True(rotor.transform.forward == new Vector3(1, 0, 0));
	}
}
