/*
 * One level-select button. It draws its look from LevelSelectManager's static progress arrays when
 * StartSlot is called, and loads its level when pressed, but only if it is unlocked. Badges stay
 * hidden from Awake until an unlocked, non-current slot shows them.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSlot : MonoBehaviour {

	public int LevelID;
	private Image slotImage;
	public bool isUnlocked;
	[SerializeField] Sprite SlotPassed, SlotCurrent;
	public Image collectorBadge, survivorBadge;

	void Awake()
	{
		slotImage = GetComponent<Image>();
		collectorBadge.gameObject.SetActive(false);
		survivorBadge.gameObject.SetActive(false);
	}

	public void StartSlot()
	{
		if(LevelSelectManager.isUnlockedLevel[LevelID])
			ShowUnlocked();
		else
			ShowLocked();
	}

	private void ShowUnlocked()
	{
		isUnlocked = true;
		// Unlocked levels other than the current one get the passed sprite plus collector and
		// survivor badges. The current level gets its own sprite with the badges hidden.
		if(LevelID != LevelSelectManager.currentLevel)
		{
			slotImage.sprite = SlotPassed;
			collectorBadge.gameObject.SetActive(true);
			survivorBadge.gameObject.SetActive(true);
			if(LevelSelectManager.hasCollectedAll[LevelID])
				collectorBadge.sprite = LevelSelectManager.instance.Collector;
			else
				collectorBadge.sprite = LevelSelectManager.instance.NoCollector;
			if(LevelSelectManager.lowDeaths[LevelID])
				survivorBadge.sprite = LevelSelectManager.instance.Survivor;
			else
				survivorBadge.sprite = LevelSelectManager.instance.NoSurvivor;
		}
		else
		{
			slotImage.sprite = SlotCurrent;
			collectorBadge.gameObject.SetActive(false);
			survivorBadge.gameObject.SetActive(false);
		}
	}

	private void ShowLocked()
	{
		// Locked slots only swap the main sprite; badge visibility is left as it was.
		isUnlocked = false;
		slotImage.sprite = LevelSelectManager.instance.SlotLocked;
	}

	public void LoadLevel()
	{
		// Presses on a locked slot do nothing.
		if(!isUnlocked)
			return;
		LevelSelectManager.instance.LoadLevel(LevelID);
		Manager.instance.playerScript.StartInput();
	}

}
