/*
 * Singleton that switches menu screens by toggling panel objects. The info view is reached through
 * animator triggers, and isInInfo remembers whether that view is showing.
 */
using UnityEngine;

public class MenuNavigator : MonoBehaviour {

	public GameObject BackGround, MainMenu, LevelSelect, Credits,StgCompleted, LastCompleted;
	public static MenuNavigator menuNavigator;
	public Animator anim;
	bool isInInfo;

	void Awake()
	{
		menuNavigator = this;
		anim = GetComponent<Animator>();
	}

	/// <summary>
	/// Shows the background and main menu and hides every other menu panel.
	/// </summary>
	public static void OpenMainMenu()
	{
		menuNavigator.BackGround.SetActive(true);
		menuNavigator.LevelSelect.SetActive(false);
		menuNavigator.StgCompleted.SetActive(false);
		menuNavigator.LastCompleted.SetActive(false);
		menuNavigator.Credits.SetActive(false);
		menuNavigator.MainMenu.SetActive(true);
	}
	public void ToInfo()
	{
		anim.SetTrigger("ToInfo");
		isInInfo = true;
	}
	public void ToMain()
	{
		anim.SetTrigger("ToMain");
		isInInfo = false;
	}
	public void ToLevelSelect()
	{
		menuNavigator.LevelSelect.SetActive(true);
		menuNavigator.MainMenu.SetActive(false);
	}
	public void BackButton()
	{
		// Checked in priority order: close credits, quit from the bare main menu, leave level
		// select, then leave info.
		if(Credits.activeSelf){
			Credits.SetActive(false);
		}else if(MainMenu.activeSelf && !isInInfo){
			Application.Quit();
		}else if(LevelSelect.activeSelf){
			OpenMainMenu();
		}else if(isInInfo){
			menuNavigator.ToMain();
		}
	}
}
