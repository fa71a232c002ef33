/*
 * Tracks one level's collectables and restartable objects and reports its result when the level is
 * finished. Awake registers this manager in Manager.currentLevelManager and resolves each
 * DynamicObjects entry to its IRestart component. ResetLevel reactivates the collectables and
 * replays those objects. LevelPassed reports deaths and collectables to Manager and
 * LevelSelectManager, unlocks the next level, then checks achievements.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour 
{
	public int LevelID;
	public GameObject[] Collectables;
	public int Deaths;
	public GameObject[] DynamicObjects;
	public IRestart[] dynamicObjects;
	
	private int CollectableTotal;


	void Awake () 
	{
		Manager.currentLevelManager = this;
		
		Deaths = 0;
		CollectableTotal = Collectables.Length;
		
		dynamicObjects = new IRestart[DynamicObjects.Length];
		
		for(int i = 0; i < DynamicObjects.Length;i++)
		{
			dynamicObjects[i] = (IRestart) DynamicObjects[i].GetComponent (typeof(IRestart) );
		}	
	}
	
	int CollectedCount()
	{
		int count = 0;
		
		for(int i = 0; i < CollectableTotal;i++)
		{
			// A collectable counts as collected when it is inactive, since Collectable deactivates
			// itself on pickup.
			if(Collectables[i].activeSelf == false)
				count++;
		}
		
		return count;
	}
	
	void ActivateCollectables()
	{
		for(int i = 0; i < CollectableTotal;i++)
		{
			Collectables[i].SetActive(true);
		}
	}

	public void Initialize(int id)
	{
		this.LevelID = id;
	}

	public void UnlockNextLevel()
	{
		if(!LevelSelectManager.isUnlockedLevel[LevelID + 1])
		{
			LevelSelectManager.UnlockLevel(LevelID + 1);
			LevelSelectManager.SetCurrentLevel(LevelID + 1);
		}
	}
	
	public void ResetLevel()
	{
		ActivateCollectables();

		for(int i = 0;i < dynamicObjects.Length;i++)
		{
			dynamicObjects[i].Replay();
		}
	}
	
	public void LevelPassed()
	{
		// Fewer than 11 means at most 10 deaths: 10 passes, 11 does not.
		bool fewDeaths = Deaths < 11;
		bool gotAllCollectables = CollectedCount() == CollectableTotal;
		
		Manager.LevelPassed(LevelID,fewDeaths,gotAllCollectables);
		LevelSelectManager.PassedLevel(LevelID,true,fewDeaths,gotAllCollectables);

		UnlockNextLevel ();
		AchievementsManager.instance.CheckLevelAchievements();
	}
}
