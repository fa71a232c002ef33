using UnityEngine;
using UnityEngine.UI;


public class AchievementsManager : MonoBehaviour
{
    public static AchievementsManager instance;

    public string Deaths10; // Die in 10 total
    public string Deaths100; // Die in 100 total
    public string Deaths500; // Die in 500 total
    public string Deaths1000; // Die in 1000 total


    public string ToLevel5; // Get to level 5
    public string ToLevel10; // Get to level 10
    public string ToLevel15; // Get to level 15

    public string To5WithSkull; // Get levels 1-5 with < 10 deaths in each level
    public string To10WithSkull; // Get levels 1-10 with < 10 deaths in each level
    public string To15WithSkull; // Get levels 1-15 with < 10 deaths in each level

    public string To5WithCube; // Get levels 1-5 with all collectables in each level
    public string To10WithCube; // Get levels 1-10 with all collectables in each level
    public string To15WithCube; // Get levels 1-15 with all collectables in each level

    public string WithAllAchievements; // Get all achievements


    void Awake()
    {
        instance = this;
    }

    public void AddDeath()
    {
        PlayerPrefs.SetInt("Deaths", PlayerPrefs.GetInt("Deaths") + 1);
        CheckDeathsAchievements();
    }


    /// <summary>
    /// The flags are locals worked out afresh from the saved total of deaths, so each call reports
    /// every tier reached so far.
    /// </summary>
    public void CheckDeathsAchievements()
    {
        int deaths = PlayerPrefs.GetInt("Deaths");
        bool achvUnlocked10 = deaths >= 10;
        bool achvUnlocked100 = deaths >= 100;
        bool achvUnlocked500 = deaths >= 500;
        bool achvUnlocked1000 = deaths >= 1000;

        if(achvUnlocked10)
        {
            GetAchievement(Deaths10);
        }
        if(achvUnlocked100)
        {
            GetAchievement(Deaths100);
        }
        if(achvUnlocked500)
        {
            GetAchievement(Deaths500);
        }
        if(achvUnlocked1000)
        {
            GetAchievement(Deaths1000);
        }
    }

    public void CheckLevelAchievements()
    {
        bool achv5, achv10, achv15, // to level x
        achv5Skull, achv10Skull, achv15Skull, // to lvl x with all low deaths
        achv5Cube, achv10Cube, achv15Cube; // to lvl x with all collectables


        // Each tier starts as earned and the loop only ever clears flags.
        achv5 = achv10 = achv15 = true;
        achv5Skull = achv10Skull = achv15Skull = true;
        achv5Cube = achv10Cube = achv15Cube = true;

        // Indices 0-14 stand for levels 1-15; lowDeaths and hasCollectedAll need at least 15
        // entries.
        for(int i = 0; i < 15; i++)
        {
            // A single failing level clears every tier that includes it, so level 3 failing clears
            // the 5, 10 and 15 tiers.
            if(LevelSelectManager.lowDeaths[i] == false)
            {
                achv15Skull = false;
                if(i <10)
                {
                    achv10Skull = false;
                    if(i < 5)
                    {
                        achv5Skull = false;
                    }
                }
            }
            if(LevelSelectManager.hasCollectedAll[i] == false)
            {
                achv15Cube = false;
                if(i < 10)
                {
                    achv10Cube = false;
                    if(i < 5)
                    {
                        achv5Cube = false;
                    }
                }
            }
        }

        // This fires only when currentLevel equals 5, 10 or 15 exactly, not for any level beyond
        // those.
        if(LevelSelectManager.currentLevel == 5)
        {
            GetAchievement(ToLevel5);
        }
        else if(LevelSelectManager.currentLevel == 10)
        {
            GetAchievement(ToLevel10);
        }
        else if(LevelSelectManager.currentLevel == 15)
        {
            GetAchievement(ToLevel15);
        }


        // These checks are independent, so one call can grant several tiers at once.
        if(achv5Skull == true)
        {
            GetAchievement(To5WithSkull);
        }
        if(achv10Skull == true)
        {
            GetAchievement(To10WithSkull);
        }
        if(achv15Skull == true)
        {
            GetAchievement(To15WithSkull);
        }
        if(achv5Cube == true)
        {
            GetAchievement(To5WithCube);
        }
        if(achv10Cube == true)
        {
            GetAchievement(To10WithCube);
        }
        if(achv15Cube == true)
        {
            GetAchievement(To15WithCube);
        }
    }

    private void GetAchievement(string id)
    {
        Social.ReportProgress(id, 100.0, (bool success) => { });
    }
}
