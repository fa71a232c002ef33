/*
 * Keeps level progress in static arrays: unlocked, passed, collected-all and low-death flags, plus
 * the current level. It stores them as JSON in a file under the persistent data path. Awake builds
 * defaults for 30 levels, then replaces them with the saved file if one loads. Start draws every
 * slot and hides the panel. The static setters check the id, update flags, save and redraw the
 * slots. LoadLevel replaces the running level prefab, places the player at its start point and
 * resumes play through Manager.
 */
using UnityEngine;
using System.IO;
using System;

public class LevelSelectManager : MonoBehaviour 
{
	private static readonly string LEVELS_FILE_NAME = "/levelsdata.dat";

	public static LevelSelectManager instance;
	[SerializeField] LevelSlot[] LevelSlots;
	public static int currentLevel;
	public static bool[] isUnlockedLevel;
	public static bool[] isLevelPassed;
	public static bool[] hasCollectedAll;
	public static bool[] lowDeaths;

	public GameObject backgroundImg, LevelSelectPanel;
	public GameObject[] Levels;
	public GameObject currentOpenLevel;

	public Sprite NoCollector, NoSurvivor, Collector, Survivor;
	public Sprite SlotLocked;

	void Awake()
	{
		Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
	
		instance = this;
		currentLevel = 0;
		// These 30-entry defaults apply only when there is no readable save, because
		// LoadLevelSlots swaps in the saved arrays wholesale.
		isUnlockedLevel = new bool[30];
		isUnlockedLevel[0] = true; //First level: always unlocked
		isLevelPassed = new bool[30];
		hasCollectedAll = new bool[30];
		lowDeaths = new bool[30];
		LoadLevelSlots();
	}
	void Start()
	{
		StartSlots();
		gameObject.SetActive(false);
	}

	void StartSlots()
	{
		for (int i=0; i<LevelSlots.Length; i++){
			LevelSlots[i].StartSlot();
		}
	}
	public static void SetCurrentLevel(int id)
	{	
		// Ids outside the array or still locked are ignored without saving; for example, id 30 or
		// a locked id 5 changes nothing.
		if(id < 0 || id >= isUnlockedLevel.Length)
			return;
		if(!isUnlockedLevel[id])
			return;
		currentLevel = id;
		instance.StartSlots();
		SaveLevelSlots();
	}
	public static void UnlockLevel(int id)
	{
		if(id < 0 || id >= isUnlockedLevel.Length)
			return;
		if(isUnlockedLevel[id])
			return;
		isUnlockedLevel[id] = true;
		SaveLevelSlots();
	}
	public static void PassedLevel(int id, bool pass, bool deathAchievment, bool collected)
	{	
		if(id < 0 || id >= isUnlockedLevel.Length)
			return;
		// Passing a level also unlocks it, even if it was locked before.
		isUnlockedLevel[id] = true;
		// Each flag is ORed with its old value, so a later run with pass false keeps an earned
		// true.
		isLevelPassed[id] = pass || isLevelPassed[id];
		hasCollectedAll[id] = collected || hasCollectedAll[id];
		lowDeaths[id] = deathAchievment || lowDeaths[id];
		SaveLevelSlots();
		instance.StartSlots();
	}
	public static void SaveLevelSlots()
    {
       	LevelsData data = new LevelsData();
		data.currentLevel = currentLevel;
		data.isUnlockedLevel = isUnlockedLevel;
		data.isLevelPassed = isLevelPassed;
		data.hasCollectedAll = hasCollectedAll;
		data.lowDeaths = lowDeaths;
	
        // Every save rewrites the whole file with the current static arrays.
        File.WriteAllText(Application.persistentDataPath + LEVELS_FILE_NAME, JsonUtility.ToJson(data));
    }
	public static void LoadLevelSlots()
    {
        if (File.Exists(Application.persistentDataPath + LEVELS_FILE_NAME))
        {
            LevelsData data;
            try
            {
                data = JsonUtility.FromJson<LevelsData>(File.ReadAllText(Application.persistentDataPath + LEVELS_FILE_NAME));
            }
            catch (ArgumentException)
            {
                return;
            }
            if (data == null)
                return;
	
			currentLevel = data.currentLevel;
			isUnlockedLevel = data.isUnlockedLevel;
			isLevelPassed = data.isLevelPassed;
			hasCollectedAll = data.hasCollectedAll;
			lowDeaths = data.lowDeaths;
       	}
    }

    /// <summary>
    /// levelID indexes Levels directly. The prefab needs a LevelManager component and a child named
    /// "StartingSpot".
    /// </summary>
    public void LoadLevel(int levelID)
    {
    	backgroundImg.SetActive(false);
    	LevelSelectPanel.SetActive(false);
    	// Only one level instance lives at a time; the previous one is destroyed first.
    	if(currentOpenLevel != null)
	    	Destroy(currentOpenLevel);

    	currentOpenLevel = Instantiate(Levels[levelID], Vector3.zero, Quaternion.identity);
    	currentOpenLevel.GetComponent<LevelManager>().Initialize(levelID);
    	Transform startingSpot = currentOpenLevel.transform.Find("StartingSpot");
    	// The start position is set before Replay, then Continue unpauses the player.
    	Manager.instance.playerScript.SetStartingPos(startingSpot.position);
    	Manager.instance.playerScript.Replay();
    	Manager.Continue();
    }
}

/// <summary>
/// Serializable snapshot mirroring the static progress fields, so JsonUtility can write and read
/// them together.
/// </summary>
[Serializable]
class LevelsData
{
	public int currentLevel;
	public bool[] isUnlockedLevel;
	public bool[] isLevelPassed;
	public bool[] hasCollectedAll;
	public bool[] lowDeaths;
}
