/*
 * Holds the player's save as public serializable fields. bestScore is an ObscuredInt, read as an
 * int through its implicit conversion. Owned themes are kept as IDs, and AddTheme adds an ID only
 * once, so HasTheme stays accurate after repeated purchases. ChallengeScore counts the true
 * entries of challengeCompleted.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

// The player's save.
[System.Serializable]
public class PlayerData
{
    public ObscuredInt bestScore;
    public int coin;
    public int currentThemeIndex;

    // Play and ad counters
    public int playCount;
    public int playedTime;
    public int adsCount;
    public int squarePromoAdsCount;

    // Dates as written by DateTime.ToString(); empty until first stamped
    public string firstPlayDate = "";
    public string lastPlayDate = "";

    // Settings
    public GameLanguage language;
    public bool languageChangedByUser;
    public bool noads;
    public bool sound = true;
    public bool taptic = true;
    public GameQuality quality;

    // Progress
    public bool tutorialPlayed;
    public bool adsPlayed;
    public bool likeRewarded;
    public bool reviewRewarded;
    public bool challengeRewarded;
    /// <summary>
    /// Three slots by default, so ChallengeScore runs from 0 to 3; a loaded save may bring a
    /// different length.
    /// </summary>
    public bool[] challengeCompleted = new bool[3];

    // IDs of the owned themes
    public List<string> themes = new List<string>();

    public bool HasTheme(ThemeData themeData)
    {
        return themes.Contains(themeData.ID);
    }

    public void AddTheme(ThemeData themeData)
    {
        if (!themes.Contains(themeData.ID))
        {
            themes.Add(themeData.ID);
        }
    }

    // Number of completed challenges
    public int ChallengeScore
    {
        get
        {
            int count = 0;
            foreach (bool completed in challengeCompleted)
            {
                if (completed)
                {
                    count++;
                }
            }
            return count;
        }
    }
}
