/*
 * Builds the game's whole scene in code and drives it from text commands. Build creates the
 * player, camera, menu canvas, manager, sound, prefabs and fifteen level prefabs under one root,
 * and fills each component's fields directly. The root is built inactive and switched on only at
 * the end, so no component wakes before its references are set. Build must run before Command.
 * Command turns each line into frames of simulated mouse input, one frame with Escape pressed, a
 * call from Buttons, or a printout of the active objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the host's part: builds the game's scene in code, as the scene asset would hold it, and plays
/// it from typed commands.
/// </summary>
public static class ExampleScene
{
	/// <summary>
	/// MapLayer gives the mask 1 &lt;&lt; 8 = 256 handed to the player's controller and the
	/// camera's mapMask; the player sits on layer 9, outside that mask.
	/// </summary>
	public const int MapLayer = 8, PlayerLayer = 9;

	/// <summary>
	/// What the scene wires to each UI button.
	/// </summary>
	public static readonly Dictionary<string, Action> Buttons = new Dictionary<string, Action>();

	public static void Build()
	{
		// Empties the objects, timers, coroutines and touching pairs left by an earlier Build, so
		// a second Build does not run beside the first.
		Host.Clear();
		Buttons.Clear();
		GameObject scene = new GameObject("Scene");
		// While the root is inactive, AddComponent sends no Awake or OnEnable, so every field
		// below is wired before any component runs.
		scene.SetActive(false);
		Transform root = scene.transform;

		// The 1 by 1 box centred at y .5 has its bottom at y 0, the top of each level's Ground
		// (centre -.5, height 1).
		GameObject playerObject = Make("Player", root, 0, .5f, 1, 1);
		playerObject.tag = "Player";
		playerObject.layer = PlayerLayer;
		Player player = playerObject.AddComponent<Player>();
		// The controller's rays see only map-layer boxes, so they never hit the player's own box
		// on PlayerLayer.
		playerObject.AddComponent<CharacterController2D>().PlatformMask = 1 << MapLayer;
		// Kinematic, so the physics step adds no gravity; the controller moves the player. A
		// trigger only reports an overlap when one side has a Rigidbody2D, so this body lets the
		// player set off the level's triggers.
		playerObject.AddComponent<Rigidbody2D>().isKinematic = true;

		GameObject cameraObject = Make("Main Camera", root);
		cameraObject.transform.position = new Vector3(0, 0, -10);
		cameraObject.tag = "MainCamera";
		cameraObject.AddComponent<Camera>();
		CameraFollow follow = cameraObject.AddComponent<CameraFollow>();
		follow.followTarget = playerObject.transform;
		follow.xOffset = 3;
		follow.yOffset = 1;
		follow.mapMask = 1 << MapLayer;

		Transform canvas = Make("Canvas", root).transform;
		MenuNavigator menu = canvas.gameObject.AddComponent<MenuNavigator>();
		canvas.gameObject.AddComponent<Animator>();
		menu.BackGround = Make("BackGround", canvas);
		menu.MainMenu = Make("MainMenu", canvas);
		menu.LevelSelect = Make("LevelSelect", canvas);
		menu.Credits = Make("Credits", canvas);
		menu.StgCompleted = Make("StageCompleted", canvas);
		menu.LastCompleted = Make("LastCompleted", canvas);
		// These panels start hidden, so their components wake only when they are first shown.
		menu.Credits.SetActive(false);
		menu.StgCompleted.SetActive(false);
		menu.LastCompleted.SetActive(false);
		player.Menu = menu.MainMenu;
		player.LevelSelect = menu.LevelSelect;

		GameObject runner = Make("Character", menu.MainMenu.transform, -5, 0);
		runner.AddComponent<Animator>();
		// Gravity scale 0 keeps the physics step from pulling the menu runner down.
		runner.AddComponent<Rigidbody2D>().gravityScale = 0;
		Character character = runner.AddComponent<Character>();
		character.speed = new Vector2(2, 0);
		character.JumpForce = new Vector2(0, 60);

		GameObject managerObject = Make("Manager", root);
		Manager manager = managerObject.AddComponent<Manager>();
		Transform stage = menu.StgCompleted.transform;
		manager.StageCompletedPanel = menu.StgCompleted;
		manager.nextButton = Make("Next", stage);
		manager.lastNextButton = Make("LastNext", stage);
		manager.skullBadge = Make("SkullBadge", stage).AddComponent<Image>();
		manager.cubeBadge = Make("CubeBadge", stage).AddComponent<Image>();
		manager.Tutorials = Make("Tutorials", stage);

		SoundOptions sound = managerObject.AddComponent<SoundOptions>();
		sound.music = managerObject.AddComponent<AudioSource>();
		sound.sfx = new[] { Make("BreakingWallsSound", root).AddComponent<AudioSource>(), Make("CollectablesSound", root).AddComponent<AudioSource>() };
		sound.musicImage = Make("Music", canvas).AddComponent<Image>();
		sound.sfxImage = Make("SFX", canvas).AddComponent<Image>();
		// Each Sprite field of SoundOptions gets a placeholder sprite named after the field, and
		// each string field of AchievementsManager gets its own field name.
		Fill(sound, typeof(Sprite), name => new Sprite(name));
		Fill(managerObject.AddComponent<AchievementsManager>(), typeof(string), name => name);
		URLButton link = Make("Link", canvas).AddComponent<URLButton>();
		link.URL = "https://example.com/";

		Transform prefabs = Make("Prefabs", root).transform;
		// The inactive Prefabs object keeps the sparkle, the spike and every level from running
		// until they are copied.
		prefabs.gameObject.SetActive(false);
		GameObject sparkle = Make("Sparkle", prefabs);
		sparkle.AddComponent<ParticleSystem>();
		// A 0.5 by 0.5 trigger box with gravity scale 0, so copies of the spike move only by the
		// velocity given to them.
		GameObject spike = Make("Spike", prefabs, 0, 0, .5f, .5f, true);
		spike.AddComponent<InstaKill>();
		spike.AddComponent<AutoDestroy>();
		spike.AddComponent<Rigidbody2D>().gravityScale = 0;

		LevelSelectManager levels = menu.LevelSelect.AddComponent<LevelSelectManager>();
		levels.backgroundImg = menu.BackGround;
		levels.LevelSelectPanel = menu.LevelSelect;
		levels.Levels = new GameObject[15];
		Fill(levels, typeof(Sprite), name => new Sprite(name));
		LevelSlot[] slots = new LevelSlot[15];
		for(int i = 0; i < 15; i++)
		{
			GameObject slotObject = Make("Slot" + (i + 1), menu.LevelSelect.transform);
			slotObject.AddComponent<Image>();
			slots[i] = slotObject.AddComponent<LevelSlot>();
			slots[i].LevelID = i;
			slots[i].collectorBadge = Make("CollectorBadge", slotObject.transform).AddComponent<Image>();
			slots[i].survivorBadge = Make("SurvivorBadge", slotObject.transform).AddComponent<Image>();
			Fill(slots[i], typeof(Sprite), name => new Sprite(name));
			// Button names count from 1: "Level1" calls the LoadLevel of the slot whose LevelID is
			// 0.
			Buttons["Level" + (i + 1)] = slots[i].LoadLevel;
			levels.Levels[i] = MakeLevel(prefabs, i, sparkle, spike);
		}
		// LevelSlots is a non-public instance field, so it is set by reflection; if the field is
		// not found, GetField returns null and this line throws.
		typeof(LevelSelectManager).GetField("LevelSlots", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(levels, slots);

		Buttons["Play"] = menu.ToLevelSelect;
		Buttons["Info"] = menu.ToInfo;
		Buttons["Main"] = menu.ToMain;
		Buttons["Credits"] = () => menu.Credits.SetActive(true);
		Buttons["Back"] = menu.BackButton;
		// Restart, Next and LastNext each hide the stage-completed panel before they act.
		Buttons["Restart"] = () => { menu.StgCompleted.SetActive(false); manager.RestartLevel(); };
		Buttons["Next"] = () => { menu.StgCompleted.SetActive(false); manager.LoadNextLevel(); };
		Buttons["LastNext"] = () => { menu.StgCompleted.SetActive(false); menu.LastCompleted.SetActive(true); };
		Buttons["Menu"] = manager.OpenMainMenu;
		Buttons["Music"] = sound.ToggleMusic;
		Buttons["SFX"] = sound.ToggleSFX;
		Buttons["Link"] = link.OpenURL;

		// Activating the root sends Awake and OnEnable down to every object whose activeSelf is
		// still true. The frame that follows gives those components Start and their first Update.
		scene.SetActive(true);
		Host.Frame();
	}

	/// <summary>
	/// One layout for every level, along the run from StartingSpot (x 0) to the LevelEnd (x 100).
	/// </summary>
	static GameObject MakeLevel(Transform prefabs, int id, GameObject sparkle, GameObject spike)
	{
		GameObject level = Make("Level" + (id + 1), prefabs);
		Transform t = level.transform;
		LevelManager levelManager = level.AddComponent<LevelManager>();
		levelManager.LevelID = id;
		// Spawn point at y .5, the same height as the player's box centre.
		Make("StartingSpot", t, 0, .5f);
		// Centre 50 and width 120 cover x -10 to 110, under the whole run up to the wall at x 104.
		Make("Ground", t, 50, -.5f, 120, 1).layer = MapLayer;
		Make("Wall", t, 104, 3, 1, 6).layer = MapLayer;
		// Two trigger collectables, at x 8 and x 90.
		levelManager.Collectables = new[] { Make("Collectable", t, 8, .5f, 1, 1, true), Make("Collectable", t, 90, .5f, 1, 1, true) };
		foreach(GameObject collectable in levelManager.Collectables)
			collectable.AddComponent<Collectable>().ParticleEffect = sparkle;

		Path path = Make("Path", t).AddComponent<Path>();
		// The saw's path runs between (10, 6) and (20, 6), above the trap trigger at x 14.
		path.points = new[] { Make("Point", t, 10, 6).transform, Make("Point", t, 20, 6).transform };
		FollowPath saw = Make("Saw", t).AddComponent<FollowPath>();
		saw.path = path;
		saw.speed = 5;
		GameObject trap = Make("TrapTrigger", t, 14, 1.5f, 1, 3, true);
		trap.AddComponent<TrapTrigger>().traps = new[] { saw.gameObject };

		GameObject wall = Make("BreakingWall", t, 22, 1.5f, 1, 3);
		// The wall is on the map layer, so the controller's horizontal rays hit it.
		wall.layer = MapLayer;
		wall.AddComponent<Animator>();
		wall.AddComponent<AudioSource>();
		BreakingWall breakingWall = wall.AddComponent<BreakingWall>();
		breakingWall.BreakForce = 10;
		breakingWall.blocks = new Rigidbody2D[3];
		for(int i = 0; i < 3; i++)
		{
			// Make sets world coordinates, so the three blocks stack at x 22 and y .5, 1.5 and 2.5
			// whatever the wall's position.
			breakingWall.blocks[i] = Make("Block", wall.transform, 22, .5f + i).AddComponent<Rigidbody2D>();
			breakingWall.blocks[i].isKinematic = true;
		}

		// A trigger strip 0.3 high centred at y .15, covering y 0 to .3 just above the ground.
		Make("InstaKill", t, 32, .15f, 1, .3f, true).AddComponent<InstaKill>();

		SpikeShooter shooter = Make("SpikeShooter", t, 40, 5).AddComponent<SpikeShooter>();
		shooter.spike = spike;
		shooter.startDelay = .5f;
		shooter.ShootRate = 1.5f;
		shooter.projectileSpeed = new Vector2(0, 5);
		GameObject guns = Make("GunsTrigger", t, 44, 1.5f, 1, 3, true);
		guns.AddComponent<GunsTrigger>().traps = new[] { shooter };

		Teleport teleport = Make("Teleport", t, 52, .5f, 1, 1, true).AddComponent<Teleport>();
		// The two teleporters stand at x 52 and x 80.
		teleport.secondTeleporter = Make("Teleport", t, 80, .5f, 1, 1, true).transform;
		teleport.offSet = 2;

		Make("LevelEnd", t, 100, 1.5f, 1, 3, true).AddComponent<LevelEnd>().levelManager = levelManager;
		levelManager.DynamicObjects = new[] { wall, trap, guns };
		return level;
	}

	static GameObject Make(string name, Transform parent, float x = 0, float y = 0, float width = 0, float height = 0, bool trigger = false)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.parent = parent;
		// The parent is set before the position, so x and y are world coordinates.
		gameObject.transform.position = new Vector3(x, y);
		// A width of 0 means no collider; height is used only when width is positive.
		if(width > 0)
		{
			BoxCollider2D box = gameObject.AddComponent<BoxCollider2D>();
			box.size = new Vector2(width, height);
			box.isTrigger = trigger;
		}
		return gameObject;
	}

	/// <summary>
	/// The scene's placeholders: each field of the given type gets a value named after the field.
	/// </summary>
	static void Fill(object target, Type type, Func<string, object> make)
	{
		// Only an exact type match counts, so a field declared as a subclass or base of the given
		// type is left alone.
		foreach(FieldInfo field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			if(field.FieldType == type)
				field.SetValue(target, make(field.Name));
	}

	/// <summary>
	/// click, hold SECONDS, escape, wait SECONDS, press BUTTON or look.
	/// </summary>
	public static void Command(string line)
	{
		// Words after the second are ignored, and a blank line does nothing.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0)
			return;
		string argument = words.Length > 1 ? words[1] : "";
		// An argument that fails to parse leaves seconds at 0 and timed false, so "hold x" falls
		// through to "Unknown command".
		bool timed = float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds);
		// Counted at 60 frames a second: "hold 0.5" gives 30 frames. A negative time gives a
		// negative count, and Frames then does nothing.
		int frames = (int)Math.Round(seconds * 60);

		if(words[0] == "click")
			Frames(1, true);
		else if(words[0] == "hold" && timed)
			Frames(frames, true);
		else if(words[0] == "wait" && timed)
			Frames(frames, false);
		else if(words[0] == "escape")
		{
			Input.keyDown = KeyCode.Escape;
			// Host.Frame clears keyDown at its end, so Escape lasts exactly one frame.
			Host.Frame();
		}
		else if(words[0] == "press" && Buttons.ContainsKey(argument))
			Buttons[argument]();
		else if(words[0] == "press")
			Console.WriteLine("Unknown button: " + argument);
		else if(words[0] == "look")
			Look();
		else
			Console.WriteLine("Unknown command: " + line);
	}

	static void Frames(int count, bool mouse)
	{
		for(int i = 0; i < count; i++)
		{
			Input.mouseButton = mouse;
			// Host.Frame clears both flags after each frame, so they are set again on every pass.
			// The button counts as newly pressed only on the first frame of a hold.
			Input.mouseButtonDown = mouse && i == 0;
			Host.Frame();
		}
	}

	/// <summary>
	/// One line for each active object: its path, its position, and its sprite and volume where it
	/// has them.
	/// </summary>
	static void Look()
	{
		// Objects are printed in the order they were created.
		foreach(GameObject gameObject in Host.objects.Where(g => g.activeInHierarchy))
		{
			string line = PathOf(gameObject.transform) + " " + gameObject.transform.position;
			Image image = gameObject.GetComponent<Image>();
			if(image != null && image.sprite != null)
				line += " sprite " + image.sprite.name;
			AudioSource audio = gameObject.GetComponent<AudioSource>();
			if(audio != null)
				line += " volume " + audio.volume.ToString(CultureInfo.InvariantCulture);
			Console.WriteLine(line);
		}
	}

	static string PathOf(Transform transform)
	{
		// Climbs parents to the root, for example "Scene/Canvas/MainMenu/Character".
		return transform.parent == null ? transform.gameObject.name : PathOf(transform.parent) + "/" + transform.gameObject.name;
	}
}
