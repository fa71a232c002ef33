/*
 * Drives the example game end to end through xUnit facts, reading results off objects found by
 * name in Host.objects. Each test feeds text commands such as "press X", "wait N", "click", "hold
 * N" and "escape" through ExampleScene.Command. Some tests also call game statics directly
 * (LevelSelectManager, Manager, AchievementsManager) to set progress or move the player.
 * Host.Frame advances exactly one frame where a per-frame ratio is measured. Calling
 * ExampleScene.Build again inside a test stands for a new launch that reads back what was saved in
 * the same folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job in ../shared/JOBS.md, then the rules the jobs rest on. Each test plays the
/// example's own scene, afresh and with a persistent data folder of its own; the tests share the
/// engine's static state, so they stay in this one class and run one at a time.
/// </summary>
public class GameTests
{
	/// <summary>
	/// xUnit builds a new instance for each fact, so each test gets its own empty folder and starts
	/// with no saved progress.
	/// </summary>
	readonly string dataPath = Directory.CreateTempSubdirectory().FullName;

	public GameTests()
	{
		// Set before Build so the scene saves to this folder; the tests find levelsdata.dat there,
		// and later Builds in the same test read it back.
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
		ExampleScene.Build();
	}

	/// <summary>
	/// Commands run in the given order, each one finishing before the next begins.
	/// </summary>
	static void Run(params string[] commands)
	{
		foreach(string command in commands)
			ExampleScene.Command(command);
	}

	/// <summary>
	/// The newest object of that name, active or not.
	/// </summary>
	static GameObject Get(string name) { return Host.objects.Last(g => g.name == name); }
	/// <summary>
	/// Sprite names such as SlotLocked, Survivor or mOff are how the tests read which state a slot,
	/// badge or toggle shows.
	/// </summary>
	static string Sprite(string name) { return Get(name).GetComponent<Image>().sprite.name; }
	static Vector3 PlayerAt { get { return Get("Player").transform.position; } }
	static CharacterController2D Controller { get { return Get("Player").GetComponent<CharacterController2D>(); } }

	/// <summary>
	/// Opens the level from the level select and starts the run.
	/// </summary>
	static void Play(int level = 1) { Run("press Play", "press Level" + level, "wait 0.1", "click"); }

	/// <summary>
	/// The folder is empty, so the defaults apply: only the first slot is open and marked current.
	/// </summary>
	[Fact]
	public void StartOpensPausedOnTheMainMenuWithTheSlotsDrawn()
	{
		Assert.True(Manager.Paused);
		Assert.True(Get("MainMenu").activeInHierarchy);
		Assert.False(Get("LevelSelect").activeSelf);
		Assert.Equal("SlotCurrent", Sprite("Slot1"));
		Assert.Equal("SlotLocked", Sprite("Slot2"));
		Assert.Equal(.75f, Get("Manager").GetComponent<AudioSource>().volume);
	}

	/// <summary>
	/// Info and Main only fire Canvas animator triggers, recorded in order, while Credits and Play
	/// switch objects on and off; Level1 starts play, and escape pauses and reopens the main menu.
	/// </summary>
	[Fact]
	public void MenusFollowTheirButtonsAndEscapeWhilePlayingOpensTheMainMenu()
	{
		Run("press Info", "press Main", "press Credits");
		Assert.Equal(new[] { "ToInfo", "ToMain" }, Get("Canvas").GetComponent<Animator>().triggers);
		Assert.True(Get("Credits").activeSelf);
		Run("press Back", "press Play");
		Assert.False(Get("Credits").activeSelf);
		Assert.True(Get("LevelSelect").activeSelf);
		Assert.False(Get("MainMenu").activeSelf);
		Run("press Level1", "escape");
		Assert.True(Manager.Paused);
		Assert.True(Get("MainMenu").activeSelf);
	}

	[Fact]
	public void BackClosesCreditsThenLeavesLevelSelectThenInfoThenQuits()
	{
		bool quit = false;
		Action onQuit = () => quit = true;
		Application.quitting += onQuit;
		Run("press Play", "press Credits", "escape");
		Assert.False(Get("Credits").activeSelf);
		Assert.True(Get("LevelSelect").activeSelf);
		Run("press Back");
		Assert.True(Get("MainMenu").activeSelf);
		Assert.False(Get("LevelSelect").activeSelf);
		// From the info panel, escape returns to the main panel (trigger ToMain) without quitting;
		// only a second escape, from the main menu, quits.
		Run("press Info", "escape");
		Assert.False(quit);
		Assert.Equal("ToMain", Get("Canvas").GetComponent<Animator>().triggers.Last());
		Run("escape");
		// Removed before the last assert, so the shared static event keeps no handler from this
		// test.
		Application.quitting -= onQuit;
		Assert.True(quit);
	}

	[Fact]
	public void SlotsShowProgressAndOnlyUnlockedOnesOpenTheirLevel()
	{
		// The flags are passed, low deaths, collected all, in that order, as the ORed check
		// further down shows; so slot 1 gets the collector badge but not the survivor one.
		LevelSelectManager.PassedLevel(0, true, false, true);
		LevelSelectManager.UnlockLevel(1);
		LevelSelectManager.SetCurrentLevel(1);
		LevelSlot first = Get("Slot1").GetComponent<LevelSlot>();
		Assert.Equal("SlotPassed", Sprite("Slot1"));
		Assert.Equal("Collector", first.collectorBadge.sprite.name);
		Assert.Equal("NoSurvivor", first.survivorBadge.sprite.name);
		Assert.Equal("SlotCurrent", Sprite("Slot2"));
		Assert.Equal("SlotLocked", Sprite("Slot3"));
		// Level3 is still locked, so pressing it opens nothing; Level2 loads with LevelID 1, since
		// ids start at 0.
		Run("press Play", "press Level3");
		Assert.Null(LevelSelectManager.instance.currentOpenLevel);
		Run("press Level2");
		Assert.Equal(1, Manager.currentLevelManager.LevelID);
		Assert.Equal(new Vector3(0, .5f), PlayerAt);
		Assert.False(Manager.Paused);
	}

	[Fact]
	public void ClicksStartTheRunThenJumpTwiceAndAWallStopsIt()
	{
		Play();
		Run("wait 0.1");
		// After the starting click the player runs at 20 along x and stays on the ground at y 0.5.
		Assert.Equal(20, Controller.Velocity.x);
		Assert.Equal(.5f, PlayerAt.y);
		Run("click");
		// A jump sets the y velocity to 5, and the same frame's gravity step of 25/60 is already
		// taken off: 5 - 0.4167 = 4.583.
		Assert.Equal(5 - 25f / 60, Controller.Velocity.y, 3);
		Run("wait 0.1", "click");
		// The second click, in the air, gives 10 rather than 5.
		Assert.Equal(10 - 25f / 60, Controller.Velocity.y, 3);
		Run("wait 0.1");
		float falling = Controller.Velocity.y;
		Run("click");
		// A third click only sees the frame's gravity step, so at most two jumps are allowed.
		Assert.Equal(falling - 25f / 60, Controller.Velocity.y, 3);
		// Placed 1.5 short of x 103 and run for a second, the player stops at 103 and reports a
		// collision on its right.
		Manager.PlacePlayerAt(new Vector3(101.5f, .5f));
		Run("wait 1");
		Assert.Equal(103, PlayerAt.x, 2);
		Assert.True(Controller.State.isCollidingRight);
	}

	[Fact]
	public void PauseKeepsTheVelocityAndContinueGivesItBack()
	{
		Play();
		Run("wait 0.5", "click", "wait 0.1");
		Vector2 velocity = Controller.Velocity;
		Run("escape");
		Vector3 paused = PlayerAt;
		// While paused, neither time nor a click moves the player; reopening Level1 continues with
		// the velocity held at the pause.
		Run("wait 0.5", "click");
		Assert.Equal(paused, PlayerAt);
		Run("press Play", "press Level1");
		Assert.Equal(velocity, Controller.Velocity);
	}

	[Fact]
	public void CameraFollowsWithItsOffsetsMirroredShortOfWallsAndFasterAfterLookAt()
	{
		Transform camera = Get("Main Camera").transform;
		Run("press Play", "press Level1", "wait 2");
		// Without a click the run has not started, so the player stays at (0, 0.5) and the camera
		// settles at (3, 4).
		Assert.Equal(3, camera.position.x, 1);
		Assert.Equal(4, camera.position.y, 1);
		Player player = Get("Player").GetComponent<Player>();
		player.FlipPlayer();
		Run("wait 2");
		// Flipping the player mirrors the horizontal offset to -3.
		Assert.Equal(-3, camera.position.x, 1);
		Manager.Pause();
		// Paused, so the player stays where it is placed; the camera still follows, reaching y 21
		// for a player at y 20.
		Manager.PlacePlayerAt(new Vector3(0, 20));
		Run("wait 2");
		Assert.Equal(21, camera.position.y, 1);
		player.FlipPlayer();
		Manager.PlacePlayerAt(new Vector3(102, .5f));
		Run("wait 2");
		// Facing right at x 102 the offset would give 105, but the camera stops at 99.5, short of
		// the wall.
		Assert.Equal(99.5f, camera.position.x, 1);

		// Returns the fraction of the gap to the target that one frame closes; 21/60 means 21 per
		// second at 1/60 per frame.
		float Step(float target)
		{
			float before = camera.position.x;
			Host.Frame();
			return (camera.position.x - before) / (target - before);
		}
		Manager.PlacePlayerAt(new Vector3(60, .5f));
		camera.GetComponent<CameraFollow>().LookAt(PlayerAt);
		// The target is the player's 60 plus the offset 3; right after LookAt each frame closes
		// 21/60 of the gap, and once settled an ordinary jump to 13 closes only 7/60.
		Assert.Equal(21f / 60, Step(63), 3);
		Run("wait 1");
		Manager.PlacePlayerAt(new Vector3(10, .5f));
		Assert.Equal(7f / 60, Step(13), 3);
	}

	[Fact]
	public void ACollectablePlaysItsSoundAndParticlesAndHides()
	{
		Play();
		Run("wait 0.5");
		// Half a second into the run the first collectable is taken and the second not yet; Single
		// needs exactly one sparkle clone at x 8.
		Assert.False(Manager.currentLevelManager.Collectables[0].activeSelf);
		Assert.True(Manager.currentLevelManager.Collectables[1].activeSelf);
		Assert.True(Get("CollectablesSound").GetComponent<AudioSource>().isPlaying);
		ParticleSystem particles = Host.objects.Single(g => g.name == "Sparkle(Clone)" && g.transform.position.x == 8).GetComponent<ParticleSystem>();
		Assert.True(particles.enableEmission && particles.isPlaying);
	}

	[Fact]
	public void InstaKillCountsADeathAndResetsPlayerCollectablesAndDynamicObjects()
	{
		Play();
		// At 1.7 s the player dies. The death is counted at once, and half a second later the
		// player is back at the start, the collectable is back, and the wall has its collider and
		// kinematic blocks again.
		Run("wait 1.7");
		LevelManager level = Manager.currentLevelManager;
		BreakingWall wall = Get("BreakingWall").GetComponent<BreakingWall>();
		Assert.Equal(1, level.Deaths);
		Run("wait 0.5");
		Assert.Equal(new Vector3(0, .5f), PlayerAt);
		Assert.True(level.Collectables[0].activeSelf);
		Assert.True(wall.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(new Vector3(22, .5f), wall.blocks[0].transform.position);
		Assert.True(wall.blocks[0].isKinematic);
	}

	[Fact]
	public void TrapsFireOnceUntilResetAndShootersUseTheirPool()
	{
		Play();
		Run("wait 0.8");
		Transform saw = Get("Saw").transform;
		// The saw starts when the player passes it and goes beyond 10.5. Turned back, the player
		// ends below x 13 while the saw, not fired again, has gone on past 12.5.
		Assert.True(saw.position.x > 10.5f);
		Get("Player").GetComponent<Player>().FlipPlayer();
		Run("wait 0.4");
		Assert.True(PlayerAt.x < 13);
		Assert.True(saw.position.x > 12.5f);

		// Evaluated afresh on each call, so every assert sees the spike clones active at that
		// moment.
		IEnumerable<GameObject> spikes() => Host.objects.Where(g => g.name == "Spike(Clone)" && g.activeInHierarchy);
		Get("Player").GetComponent<Player>().FlipPlayer();
		Manager.PlacePlayerAt(new Vector3(42, .5f));
		Run("wait 0.3");
		// Counting from arrival at x 42: no spike at 0.3 s, one above y 5 at 0.7 s, none at 1.8 s,
		// and exactly one again at 2.2 s.
		Assert.Empty(spikes());
		Run("wait 0.4");
		Assert.True(spikes().Single().transform.position.y > 5);
		Run("wait 1.1");
		Assert.Empty(spikes());
		Run("wait 0.4");
		Assert.Single(spikes());
		// After Replay, no spike is active during the next three seconds.
		Manager.Replay();
		Run("wait 3");
		Assert.Empty(spikes());
	}

	[Fact]
	public void TheRunningPlayerBreaksTheWallThroughItsBlocks()
	{
		Play();
		Run("wait 1.2");
		BreakingWall wall = Get("BreakingWall").GetComponent<BreakingWall>();
		// By 1.2 s the player has passed x 23, the wall's collider is off and every block is
		// non-kinematic and moving forward in x.
		Assert.False(wall.GetComponent<BoxCollider2D>().enabled);
		Assert.True(PlayerAt.x > 23);
		Assert.True(Get("BreakingWallsSound").GetComponent<AudioSource>().isPlaying);
		Assert.All(wall.blocks, block => Assert.True(!block.isKinematic && block.velocity.x > 0));
	}

	[Fact]
	public void FadeModesSetTheirTriggerAndResetRestartsTheWall()
	{
		Play();
		BreakingWall wall = Get("BreakingWall").GetComponent<BreakingWall>();
		// Set before the wall is reached: the FadeOut run dies at 1.7 s and the reset fires
		// Restart; after the click, the FadeStep run reaches the wall. Blocks stay kinematic in
		// both fade modes.
		wall.mode = BreakingWall.BreakMode.FadeOut;
		Run("wait 1.7");
		wall.mode = BreakingWall.BreakMode.FadeStep;
		Run("click", "wait 1.2");
		Assert.Equal(new[] { "FadeOut", "Restart", "FadeStep" }, wall.GetComponent<Animator>().triggers);
		Assert.All(wall.blocks, block => Assert.True(block.isKinematic));
	}

	[Fact]
	public void TeleportPlacesThePlayerBesideTheSecondTurnsItRoundAndTheCameraCatchesUp()
	{
		Play();
		// flip on the last Teleport found makes the player leave the exit turned round, with a
		// negative x scale.
		Host.objects.Last(g => g.GetComponent<Teleport>() != null).GetComponent<Teleport>().flip = true;
		Manager.PlacePlayerAt(new Vector3(48, .5f));
		Run("wait 0.2");
		// Entering at x 48, the player comes out between 80.5 and 82.
		Assert.InRange(PlayerAt.x, 80.5f, 82);
		Assert.True(Get("Player").transform.localScale.x < 0);
		Run("wait 0.2");
		// The camera had been following near the entry point, so being past player.x - 3 shows it
		// crossed the jump within 0.4 s.
		Assert.True(Get("Main Camera").transform.position.x > PlayerAt.x - 3);
	}

	[Fact]
	public void ReachingTheEndShowsTheBadgesSavesAndOpensTheSameOrNextLevel()
	{
		Play();
		// The click at 1.4 s jumps the spot where the death test dies at 1.7 s, so the level ends
		// with no deaths and every collectable taken.
		Run("wait 1.4", "click", "wait 4");
		Assert.True(Get("StageCompleted").activeSelf);
		Assert.Equal("Survivor", Sprite("SkullBadge"));
		Assert.Equal("Collector", Sprite("CubeBadge"));
		Assert.True(Get("Tutorials").activeSelf);
		Assert.True(Get("Next").activeSelf);
		Assert.False(Get("LastNext").activeSelf);
		// Progress is saved as JSON, with the first level marked passed.
		Assert.Contains("\"isLevelPassed\":[true,false", File.ReadAllText(dataPath + "/levelsdata.dat"));
		Assert.Equal(1, LevelSelectManager.currentLevel);
		// Restart reopens the same level, and Next opens the following one and hides the completed
		// panel.
		Run("press Restart");
		Assert.Equal(0, Manager.currentLevelManager.LevelID);
		Run("press Next");
		Assert.Equal(1, Manager.currentLevelManager.LevelID);
		Assert.False(Get("StageCompleted").activeSelf);
	}

	[Fact]
	public void TheLastLevelOffersLastNextAndElevenDeathsLoseTheSkull()
	{
		// Id 14 is Level15, the last level: it shows LastNext instead of Next, and Tutorials is
		// hidden.
		LevelSelectManager.UnlockLevel(14);
		LevelSelectManager.SetCurrentLevel(14);
		Run("press Play", "press Level15");
		LevelManager level = Manager.currentLevelManager;
		// 10 deaths still earn Survivor and 11 lose it. lowDeaths stays true from the first pass
		// because results are ORed.
		level.Deaths = 10;
		level.LevelPassed();
		Assert.Equal("Survivor", Sprite("SkullBadge"));
		Assert.Equal("NoCollector", Sprite("CubeBadge"));
		Assert.True(Get("LastNext").activeSelf);
		Assert.False(Get("Next").activeSelf);
		Assert.False(Get("Tutorials").activeSelf);
		level.Deaths = 11;
		level.LevelPassed();
		Assert.Equal("NoSurvivor", Sprite("SkullBadge"));
		Assert.True(LevelSelectManager.lowDeaths[14]);
	}

	[Fact]
	public void ProgressIsWrittenToItsFileAndReadAtTheNextLaunch()
	{
		// PassedLevel writes the file itself, and Build reads it back as a new launch would.
		LevelSelectManager.PassedLevel(2, true, true, false);
		Assert.True(File.Exists(dataPath + "/levelsdata.dat"));
		ExampleScene.Build();
		Assert.True(LevelSelectManager.isLevelPassed[2]);
		Assert.Equal("Survivor", Get("Slot3").GetComponent<LevelSlot>().survivorBadge.sprite.name);
	}

	[Fact]
	public void MissingMalformedOrNullProgressLeavesTheDefaults()
	{
		// null writes no file, so the first round checks the defaults of the scene built by the
		// constructor.
		foreach(string text in new[] { null, "{not json", "null" })
		{
			if(text != null)
			{
				File.WriteAllText(dataPath + "/levelsdata.dat", text);
				ExampleScene.Build();
			}
			Assert.Equal(30, LevelSelectManager.isUnlockedLevel.Length);
			Assert.True(LevelSelectManager.isUnlockedLevel[0]);
			Assert.False(LevelSelectManager.isUnlockedLevel[1]);
		}
	}

	[Fact]
	public void IdsOutsideTheArraysOrLockedAreIgnoredAndResultsAreOred()
	{
		// Id 30 and id -1 fall outside the 30-entry arrays and change nothing. SetCurrentLevel(3)
		// is ignored because level 3 is locked, so current stays 0.
		LevelSelectManager.UnlockLevel(30);
		LevelSelectManager.PassedLevel(-1, true, true, true);
		LevelSelectManager.SetCurrentLevel(3);
		Assert.Equal(0, LevelSelectManager.currentLevel);
		LevelSelectManager.PassedLevel(3, true, true, false);
		LevelSelectManager.PassedLevel(3, false, false, true);
		Assert.True(LevelSelectManager.isLevelPassed[3] && LevelSelectManager.lowDeaths[3] && LevelSelectManager.hasCollectedAll[3]);
		// Passing level 3 has unlocked it, although it was locked before.
		Assert.True(LevelSelectManager.isUnlockedLevel[3]);
	}

	[Fact]
	public void SoundTogglesChangeVolumesAndSpritesAndAreKeptAcrossLaunches()
	{
		// Music off sets the Manager's source to 0 and SFX off the effect sources; both survive
		// Build, and SFX on restores 1 (music's default is 0.75).
		Run("press Music", "press SFX");
		Assert.Equal(0, Get("Manager").GetComponent<AudioSource>().volume);
		Assert.Equal("mOff", Sprite("Music"));
		ExampleScene.Build();
		Assert.Equal(0, Get("Manager").GetComponent<AudioSource>().volume);
		Assert.Equal(0, Get("CollectablesSound").GetComponent<AudioSource>().volume);
		Assert.Equal("sOff", Sprite("SFX"));
		Run("press SFX");
		Assert.Equal(1, Get("BreakingWallsSound").GetComponent<AudioSource>().volume);
		Assert.Equal("sOn", Sprite("SFX"));
	}

	[Fact]
	public void TheTenthDeathAcrossTwoLaunchesIsReported()
	{
		// Five deaths per launch: each run dies at 1.7 s and a click starts it again. The count
		// carries over the rebuild, so the tenth death reports Deaths10 once.
		for(int launch = 0; launch < 2; launch++)
		{
			ExampleScene.Build();
			Play();
			for(int death = 0; death < 5; death++)
				Run("wait 1.7", "click");
		}
		Assert.Equal(new[] { "Deaths10" }, Social.reported);
	}

	[Fact]
	public void PassingLevelsOneToFiveWellReportsTheirTiers()
	{
		// Passing level 1 alone reports nothing. Each later level repeats the same timings: Next,
		// a starting click, the jump at 1.4 s, then the finish.
		Play();
		Run("wait 1.4", "click", "wait 4");
		Assert.Empty(Social.reported);
		for(int level = 2; level <= 5; level++)
			Run("press Next", "wait 0.1", "click", "wait 1.4", "click", "wait 4");
		Assert.Equal(new[] { "ToLevel5", "To5WithSkull", "To5WithCube" }, Social.reported);
	}

	[Fact]
	public void OneFailingLevelClearsEveryTierThatIncludesIt()
	{
		// Id 2 lacks the low-deaths flag and id 7 the collected-all flag. Of the tiers checked,
		// only To5WithCube, whose first five ids leave out 7, is reported.
		for(int i = 0; i < 15; i++)
			LevelSelectManager.PassedLevel(i, true, i != 2, i != 7);
		AchievementsManager.instance.CheckLevelAchievements();
		Assert.Equal(new[] { "To5WithCube" }, Social.reported);
	}

	[Fact]
	public void TheLinkButtonOpensItsUrl()
	{
		// OpenURL shows up here as a line on standard output, so output is captured and then
		// restored before the assert.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Run("press Link");
		Console.SetOut(console);
		Assert.Equal("OpenURL https://example.com/", output.ToString().Trim());
	}

	[Fact]
	public void TheMenuCharacterRunsAndRisesWhileTheButtonIsHeld()
	{
		Transform runner = Get("Character").transform;
		Vector3 start = runner.position;
		Run("wait 1");
		// On the menu the character runs 2 units per second with the Run trigger, at a constant
		// height; holding the button for 0.5 s lifts it, with a y velocity of 30.
		Assert.Equal(start.x + 2, runner.position.x, 1);
		Assert.Equal(start.y, runner.position.y, 3);
		Assert.Equal(new[] { "Run" }, runner.GetComponent<Animator>().triggers);
		Run("hold 0.5");
		Assert.True(runner.position.y > start.y + .3f);
		Assert.Equal(30, runner.GetComponent<Rigidbody2D>().velocity.y, 1);
	}

	[Fact]
	public void PathsPingPongOrCircleAndFollowPathLerpsAndReplaysFromItsStart()
	{
		Path path = new GameObject("Path").AddComponent<Path>();
		path.points = Enumerable.Range(0, 3).Select(i => new GameObject("P" + i).transform).ToArray();
		// GetPoint yields forever. Ping-pong turns back at the end without repeating the end
		// point, and circular wraps to the first point.
		IEnumerator<Transform> order = path.GetPoint();
		string Take() { return string.Join(",", Enumerable.Range(0, 6).Select(_ => { order.MoveNext(); return order.Current.gameObject.name; })); }
		Assert.Equal("P0,P1,P2,P1,P0,P1", Take());
		path.circular = true;
		order = path.GetPoint();
		Assert.Equal("P0,P1,P2,P0,P1,P2", Take());

		path.points[1].position = new Vector3(10, 0);
		GameObject follower = new GameObject("Follower");
		follower.SetActive(false);
		FollowPath follow = follower.AddComponent<FollowPath>();
		follow.path = path;
		// Lerp moves speed * deltaTime of the remaining gap each frame: 6/60 of 10 gives 1 after
		// the first frame.
		follow.mode = FollowPath.FollowMode.Lerp;
		follow.speed = 6;
		follower.SetActive(true);
		follow.StartMoving();
		Host.Frame();
		Assert.Equal(1, follower.transform.position.x, 3);
		Run("wait 1");
		// Replay puts the follower back on the first point at the origin and starts it over, so
		// the next frame again gives 1.
		follow.Replay();
		Assert.Equal(Vector3.zero, follower.transform.position);
		Host.Frame();
		Assert.Equal(1, follower.transform.position.x, 3);

		// With a single point, ping-pong yields that point every time.
		path.points = path.points.Take(1).ToArray();
		order = path.GetPoint();
		Assert.Equal("P0,P0,P0,P0,P0,P0", Take());
	}
}
