/*
 * Scene-wide singleton. It finds the object named "Player", keeps a static paused flag and routes
 * restarts and next-level loads through LevelSelectManager. It also fills the stage-complete panel
 * with badges and handles Escape. Start pauses at once, so play begins only after a level is
 * loaded and Continue runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Manager : MonoBehaviour 
{
	public static Manager instance;
	public GameObject StageCompletedPanel;
	public static Transform player;
	public Player playerScript;
	public static LevelManager currentLevelManager;

	public GameObject nextButton, lastNextButton;
	public Image skullBadge, cubeBadge;

	public static bool Paused;

	public GameObject Tutorials;

	void Awake()
	{
		instance = this;
		// Keeps the device screen from dimming during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Requires a scene object named exactly "Player" that carries a Player component.
		player = GameObject.Find("Player").transform;
		playerScript = player.GetComponent<Player>();
	}

	void Start()
	{
		Pause();
	}

	public static void PlacePlayerAt(Vector3 position)
	{
		player.position = position;
	}

	public static void Pause()
	{
		instance.playerScript.PausePlayer();
		Paused = true;
	}

	public static void Continue()
	{
		instance.playerScript.ContinuePlayer();
		Paused = false;
	}
	public static void Replay()
	{
		instance.playerScript.Replay();
		// currentLevelManager must already be assigned, or this call has no level to reset.
		currentLevelManager.ResetLevel();
	}

	public static void LevelPassed(int levelID, bool LowDeaths, bool Collected)
	{
		instance.skullBadge.sprite = (LowDeaths)? LevelSelectManager.instance.Survivor : LevelSelectManager.instance.NoSurvivor;
		instance.cubeBadge.sprite = (Collected)? LevelSelectManager.instance.Collector : LevelSelectManager.instance.NoCollector;

		// Only level 0 shows the Tutorials object on the completion panel.
		if(levelID == 0)
			instance.Tutorials.SetActive(true);
		else
			instance.Tutorials.SetActive(false);
		// Level 14 shows lastNextButton in place of the normal next button; any other id shows
		// nextButton.
		if(levelID == 14){
			instance.nextButton.SetActive(false);
			instance.lastNextButton.SetActive(true);
		}else{
			instance.nextButton.SetActive(true);
			instance.lastNextButton.SetActive(false);
		}

		instance.StageCompletedPanel.SetActive(true);
		instance.playerScript.StopInput();
	}
	public void RestartLevel()
	{
		LevelSelectManager.instance.LoadLevel(currentLevelManager.LevelID);
		instance.playerScript.StartInput();
	}
	public void LoadNextLevel()
	{
		// Loads the level after the current one; LoadLevel destroys the finished level's instance.
		LevelSelectManager.instance.LoadLevel(currentLevelManager.LevelID+1);
		instance.playerScript.StartInput();
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// When paused, Escape steps back through the menus; during play it pauses and opens
			// the main menu.
			if(Paused)
				MenuNavigator.menuNavigator.BackButton();
			else
				OpenMainMenu();
		}
	}
	public void OpenMainMenu()
	{
		Pause();
		MenuNavigator.OpenMainMenu();
	}
}
