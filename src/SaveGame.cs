using UnityEngine;

/// <summary>
/// Stores a won level's stars and score in PlayerPrefs, e.g. "levelEasyStar3" and "levelEasyScore3".
/// </summary>
public static class SaveGame
{
    public static void saveLevelEasy(int level, int star, int score)
    {
        PlayerPrefs.SetInt("levelEasyStar" + level, star);
        PlayerPrefs.SetInt("levelEasyScore" + level, score);
    }

    public static void saveLevelNormal(int level, int star, int score)
    {
        PlayerPrefs.SetInt("levelNormalStar" + level, star);
        PlayerPrefs.SetInt("levelNormalScore" + level, score);
    }

    public static void saveLevelHard(int level, int star, int score)
    {
        PlayerPrefs.SetInt("levelHardStar" + level, star);
        PlayerPrefs.SetInt("levelHardScore" + level, score);
    }
}
