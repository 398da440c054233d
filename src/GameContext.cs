using UnityEngine;

/// <summary>
/// Game state shared by the main scene's scripts. Statics outlive scene loads, so ControlGame.Start
/// calls reset() before a level begins.
/// </summary>
public static class GameContext
{
    // Enemy count per difficulty; each equals its icon grid (5x4, 6x4, 7x4 in Level).
    public const int EASY_LEVEL = 20;
    public const int NORMAL_LEVEL = 24;
    public const int HARD_LEVEL = 28;
    // Tanks on the map at once, which is also the opening wave.
    public const int MAX_ENEMY_IN_MAP = 4;

    // Spare lives of the player.
    public static int NUMBER_PLAYER_ALIVE = 2;

    // Enemies still to kill in this level; 0 wins it.
    public static int totalEnemy;
    // Enemies spawned so far; it indexes InitEnemy's icon list.
    public static int QUANTITY_ENEMY;
    public static int NUMBER_ENEMY_IS_DEAD;
    // Kills per tank type.
    public static int NUMBER_ENEMY_1;
    public static int NUMBER_ENEMY_2;
    public static int NUMBER_ENEMY_3;
    public static int NUMBER_ENEMY_4;
    public static int CURRENT_SCORE;

    public static bool ENEMY_IS_DEAD;
    public static bool PLAYER_IS_DEAD;
    public static bool IS_WIN;
    public static bool IS_GAME_OVER;
    public static bool IS_BONUS;
    public static bool BONUS_TIME_BOMB;
    public static bool BONUS_ALARM_ENEMY;
    public static bool START_GAME;
    public static bool isPause;

    // Sign-in state read and written by FBUtil.
    public static bool IS_LOGINED;
    public static string USER_NAME;
    public static string PASS;

    /// <summary>
    /// Puts the counters, totals, flags and score back to their start values and the lives back to 2.
    /// </summary>
    public static void reset()
    {
        NUMBER_PLAYER_ALIVE = 2;
        totalEnemy = 0;
        QUANTITY_ENEMY = 0;
        NUMBER_ENEMY_IS_DEAD = 0;
        NUMBER_ENEMY_1 = 0;
        NUMBER_ENEMY_2 = 0;
        NUMBER_ENEMY_3 = 0;
        NUMBER_ENEMY_4 = 0;
        CURRENT_SCORE = 0;
        ENEMY_IS_DEAD = false;
        PLAYER_IS_DEAD = false;
        IS_WIN = false;
        IS_GAME_OVER = false;
        IS_BONUS = false;
        BONUS_TIME_BOMB = false;
        BONUS_ALARM_ENEMY = false;
        START_GAME = false;
        isPause = false;
        IS_LOGINED = false;
    }

    /// <summary>
    /// Called when the player leaves a level from the pause dialog; no pause or end state stays.
    /// </summary>
    public static void replay()
    {
        reset();
    }
}
