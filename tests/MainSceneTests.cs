/*
 * Drives the main game scene through its jobs and rules and checks the results against the static
 * GameContext counters, the HUD texts, PlayerPrefs and the Host log. Each test starts from a reset
 * Host and a fresh bullet prefab. It then builds a scene through Scene or Program.BuildScene and
 * advances time with Host frames. The helpers place a tank from the spawner's own prefab list,
 * drop bullet copies onto a target, and count live tanks and enemy icons. GameContext and Host are
 * static, so each result depends on the reset running first and on no other test running
 * alongside.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The main game scene (jobs 1-15) and the rules its jobs rest on.
public class MainSceneTests
{
    /// <summary>
    /// Caption meshes that BuildScene fills; Job13 joins their texts in order and checks each one's
    /// sorting order.
    /// </summary>
    readonly List<TextMesh> caps = new List<TextMesh>();
    /// <summary>
    /// Shoot clones this one prefab and retags each clone, so a single prefab serves player, enemy
    /// and extra bullets.
    /// </summary>
    readonly GameObject shot;
    /// <summary>
    /// Scene sets this, and so does Job09's registered rebuild, so after Replay it points at the
    /// new scene's controller.
    /// </summary>
    ControlGame game;
    /// <summary>
    /// Spawner on the object named Handle: its enemy array feeds Tank, and listEnemyAlive is the
    /// list the tests compare with the live tank count.
    /// </summary>
    InitEnemy init;

    /// <summary>
    /// xUnit makes a new instance for every test, so the reset runs before each test and the prefab
    /// is built after it.
    /// </summary>
    public MainSceneTests()
    {
        Host.Reset();
        shot = Program.PlayerBullet();
    }

    /// <summary>
    /// Defaults are state 1, level 1 and English; the one frame after building lets the scene start
    /// before the test acts.
    /// </summary>
    void Scene(int state = 1, int level = 1, string lang = "EN")
    {
        game = Program.BuildScene(state, level, lang, caps);
        init = GameObject.Find("Handle").GetComponent<InitEnemy>();
        Host.Frame();
    }

    // Enemy prefab k ((type - 1) * 4 + colour red, yellow, blue, white) on cell 6 6, named as the spawner names it.
    GameObject Tank(int k)
    {
        // For example, k 4 is (2 - 1) * 4 + 0, a red type-2 tank, and k 15 is (4 - 1) * 4 + 3, a
        // white type-4 tank.
        GameObject t = (GameObject)Object.Instantiate(init.enemy[k], new Vector3(3.36f, -3.36f, 0), Quaternion.identity);
        // Drops the (Clone) suffix that Instantiate adds, so code reading the name sees what a
        // spawned tank would have.
        t.name = init.enemy[k].name;
        return t;
    }

    // n bullets on the target; they hit in the next frame.
    void Shoot(GameObject target, string tag = "BulletPlayer", int n = 1)
    {
        // Every clone appears at the target's position. With n above 1, all hits land in the same
        // frame, which Rule_TwoHitsInOneFrameCountOneDeath relies on.
        for (int i = 0; i < n; i++)
        {
            ((GameObject)Object.Instantiate(shot, target.transform.position, Quaternion.identity)).tag = tag;
        }
        Host.Frame();
    }

    /// <summary>
    /// Counts tanks by their ControlEnemy component, independent of the spawner's list, so tests
    /// can compare the two.
    /// </summary>
    static ControlEnemy[] Tanks()
    {
        return (ControlEnemy[])Object.FindObjectsOfType(typeof(ControlEnemy));
    }

    /// <summary>
    /// One icon leaves the HUD per spawn: state 1 starts with 20, and Job02 sees 16 after four
    /// spawns and 15 after the fifth.
    /// </summary>
    static int Icons()
    {
        return GameObject.FindGameObjectsWithTag("Avatar Enemy").Length;
    }

    static bool Loaded(string level)
    {
        return Application.loadedLevelName == level;
    }

    /// <summary>
    /// Fails if any Host log line starts with Exception.
    /// </summary>
    void NoExceptions()
    {
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void Job01_LevelStartAndHud()
    {
        // Set first to show that building the scene clears the game-over flag.
        GameContext.IS_GAME_OVER = true;
        Scene(2, 3, "VN");
        Host.Run(1.1f);
        // State 2 means 24 enemies, the same 24 icons Job03 counts for that state. Level text 3,
        // clock 00:01 after 1.1 s and 2 lives follow.
        Assert.Equal("24 2 VN 3 00:01 2 False", string.Join(" ", GameContext.totalEnemy, game.stateLevel, game.language,
            game.textLevel.text, game.textTime.text, game.textNumberTank.text, GameContext.IS_GAME_OVER));
    }

    [Fact]
    public void Job02_SpawningAndIcons()
    {
        Scene();
        // Runs in 0.05 s steps until four tanks have spawned, failing after 10 s.
        Assert.True(Host.RunUntil(() => GameContext.QUANTITY_ENEMY == 4, 10, 0.05f));
        // The extra half second shows that no fifth tank comes while four are alive.
        Host.Run(0.5f, 0.05f);
        Assert.Equal(4, Tanks().Length);
        Assert.Equal(4, init.listEnemyAlive.Count);
        Assert.Equal(16, Icons());
        GameObject t = Tanks()[0].gameObject;
        // Shoots until the tank is gone, because the number of hits needed depends on its type.
        while (t)
        {
            Shoot(t);
        }
        // A fifth spawn replaces it, keeping four alive and taking one more icon.
        Assert.True(Host.RunUntil(() => GameContext.QUANTITY_ENEMY == 5, 2, 0.05f));
        Assert.Equal(4, Tanks().Length);
        Assert.Equal(15, Icons());
        NoExceptions();
    }

    [Theory]
    [InlineData(1, 960, 640, 20, 1000, 40)]
    [InlineData(2, 1280, 800, 24, 1100, 40)]
    [InlineData(3, 1024, 768, 28, 923, 62)]
    public void Job03_IconGridAndHudByAspect(int state, int w, int h, int icons, float x, float textX)
    {
        // Set before building so the HUD lays out for this aspect. 960x640 and 1280x800 put it at
        // x 1000 and 1100. 1024x768 puts it at 923 and moves the level text to 62.
        Screen.SetResolution(w, h, false);
        Scene(state);
        ControlAvatarEnemy hud = Object.FindObjectOfType<ControlAvatarEnemy>();
        Assert.Equal(icons, Icons());
        // Eight children besides the icons.
        Assert.Equal(icons + 8, hud.transform.childCount);
        Assert.Equal(x, hud.transform.localPosition.x);
        Assert.Equal(textX, hud.transTextLevel.localPosition.x);
    }

    [Fact]
    public void Job04_EnemyDriving()
    {
        Scene();
        // At 20 the level's spawns are used up, as Rule_SpawnsStayWithinMapAndLevelLimits shows,
        // so only the placed tank drives.
        GameContext.QUANTITY_ENEMY = 20;
        GameObject t = Tank(15);
        // Tank skips the spawner, so the tank is added to the list by hand; the last check expects
        // it removed again.
        init.listEnemyAlive.Add(t);
        ControlEnemy d = t.GetComponent<ControlEnemy>();
        HashSet<float> xs = new HashSet<float>(), ys = new HashSet<float>();
        for (int i = 0; i < 200; i++)
        {
            Host.Frame(0.05f);
            Vector3 p = t.transform.position;
            // The tank's posTank cell must exist as a tuong object, and the tank must stay within
            // 0.56 of it in every frame.
            Vector3 cell = GameObject.Find("tuong " + d.posTank.posI + " " + d.posTank.posJ).transform.position;
            Assert.True(Vector3.Distance(p, cell) < 0.56f, "on its cell");
            // The map square runs from 0 to 6.73 in x and from -6.73 to 0 in y.
            Assert.InRange(p.x, 0, 6.73f);
            Assert.InRange(p.y, -6.73f, 0);
            // Rounded to hundredths. More than five distinct values on each axis shows the tank
            // moved both across and up and down.
            xs.Add(Mathf.Round(p.x * 100));
            ys.Add(Mathf.Round(p.y * 100));
        }
        Assert.True(xs.Count > 5 && ys.Count > 5, "drove both ways");
        // It also fired at least once.
        Assert.NotNull(GameObject.Find("BulletEnemy(Clone)"));
        // Sand under the tank sets its speed to 0.75 in the next frame.
        Object.Instantiate(Program.Prefab("s", "sand", 0.1f), t.transform.position, Quaternion.identity);
        Host.Frame(0.05f);
        Assert.Equal(0.75f, d.speed);
        // Bound2 destroys the tank, empties the alive list and lowers totalEnemy from 20 to 19.
        Object.Instantiate(Program.Prefab("b", "Bound2", 0.1f), t.transform.position, Quaternion.identity);
        Host.Frame(0.05f);
        Assert.False(t);
        Assert.Equal("0 19", init.listEnemyAlive.Count + " " + GameContext.totalEnemy);
        NoExceptions();
    }

    // A heading with no "tuong" cell ahead picks another heading instead of driving to a missing cell.
    [Fact]
    public void Rule_ATankWithNoCellAheadTurnsAgain()
    {
        Scene();
        GameContext.QUANTITY_ENEMY = 20;
        // ToArray copies the matches before destroying, so the object collection is not changed
        // while it is enumerated.
        foreach (GameObject cell in Host.objects.Where(o => o.name.StartsWith("tuong ")).ToArray())
        {
            Object.Destroy(cell);
        }
        GameObject t = Tank(15);
        HashSet<float> headings = new HashSet<float>();
        for (int i = 0; i < 100; i++)
        {
            Host.Frame(0.05f);
            // The rotation's z component, rounded to tenths; four distinct values over 100 frames
            // show the tank kept choosing new headings.
            headings.Add(Mathf.Round(t.transform.rotation.z * 10));
        }
        Assert.Equal(4, headings.Count);
        NoExceptions();
    }

    [Fact]
    public void Job05_RedTankHitsAndDeath()
    {
        Scene();
        GameObject t = Tank(4);
        Animator a = t.GetComponent<Animator>();
        string states = "";
        // Each of the first three hits advances stateEnemy2Red through 1, 2 and 3; only the first
        // hit sets the bonus flag.
        for (int i = 0; i < 3; i++)
        {
            Shoot(t);
            states += a.GetInteger("stateEnemy2Red") + (GameContext.IS_BONUS ? "b" : "");
            // Cleared so the next hit's bonus shows on its own.
            GameContext.IS_BONUS = false;
        }
        Assert.Equal("1b23", states);
        Shoot(t);
        Assert.False(t);
        // The fourth hit kills the tank: 200 points, one type-2 death, one dead tank, and
        // totalEnemy falls to 19.
        Assert.Equal("19 200 1 1", string.Join(" ", GameContext.totalEnemy, GameContext.CURRENT_SCORE,
            GameContext.NUMBER_ENEMY_2, GameContext.NUMBER_ENEMY_IS_DEAD));
        Renderer boom = GameObject.Find("Explosion(Clone)").GetComponent<Renderer>();
        // The explosion draws on the TextMesh layer at order 10, and a floating score text shows
        // the 200 points.
        Assert.Equal("TextMesh 10", boom.sortingLayerName + " " + boom.sortingOrder);
        Assert.Equal("200", GameObject.Find("TextScore(Clone)").GetComponent<TextMesh>().text);
        Assert.Contains("play explosion", Host.Log);
    }

    [Theory]
    [InlineData("brick", "BulletPlayer", false)]
    [InlineData("brick", "BulletEnemy", false)]
    [InlineData("stone", "BulletPlayer", true)]
    [InlineData("stone", "BulletEnemy", true)]
    [InlineData("stone", "BulletPlayerExtra", false)]
    public void Job06_WallsBreakOnlyUnderTheirBullets(string wall, string bullet, bool stays)
    {
        // A lone wall at 0 0 with a hit clip. Brick falls to player and enemy bullets; stone falls
        // only to BulletPlayerExtra.
        Program.Wall(wall, 0, 0, Program.Clip("buzz"));
        Shoot(GameObject.Find(wall), bullet);
        Assert.Equal(stays, GameObject.Find(wall) != null);
        // Whether the wall breaks or not, the hit clip plays exactly once.
        Assert.Equal(new[] { "play buzz" }, Host.Log);
    }

    // The last tank is killed by a player bullet; at 75.58 s the clock as a float is ahead of the frame's time.
    [Theory]
    [InlineData(0f)]
    [InlineData(75.54f)]
    public void Job07_LevelWon(float clock)
    {
        Scene();
        GameContext.QUANTITY_ENEMY = 20;
        Host.Run(clock);
        // 95 s lies between 60 and 120, which Rule_StarsByTime rates at 2 stars.
        game.time = 95;
        GameContext.CURRENT_SCORE = 300;
        GameObject t = Tank(15);
        // One tank left, so this kill wins the level.
        GameContext.totalEnemy = 1;
        Shoot(t);
        // The win panel reaches the origin within 1.1 s of the kill.
        Assert.True(Host.RunUntil(() => game.objGameWin.transform.position == Vector3.zero, 1.1f));
        Assert.False(game.EJ.gameObject.activeSelf);
        Assert.True(Host.RunUntil(() => Loaded("StatisticScreen"), 1.6f));
        // The type-4 kill lifts the score from 300 to 700. Level 1 stores 2 stars and 700 points,
        // and level 2 is unlocked.
        Assert.Equal("2 700 2", string.Join(" ", PlayerPrefs.GetInt("levelEasyStar1"), PlayerPrefs.GetInt("levelEasyScore1"),
            PlayerPrefs.GetInt("levelEasyMaxUnlock")));
        Assert.Contains("play game complete", Host.Log);
    }

    [Fact]
    public void Job08_PlayerDeath()
    {
        Scene();
        GameContext.CURRENT_SCORE = 500;
        // Two lives. Each death brings a shield on TankUser after 2.9 to 3.1 s and shows one life
        // fewer. The 5 s run separates the deaths.
        for (int lives = 1; lives >= 0; lives--)
        {
            GameContext.PLAYER_IS_DEAD = true;
            Host.Run(2.9f);
            Assert.Null(GameObject.Find("Shield(Clone)"));
            Host.Run(0.2f);
            Assert.Equal("TankUser", GameObject.Find("Shield(Clone)").transform.parent.name);
            Assert.Equal("" + lives, game.textNumberTank.text);
            Host.Run(5);
        }
        // A third death with no lives left sets game over in the same frame and resets the score
        // to 0.
        GameContext.PLAYER_IS_DEAD = true;
        Host.Frame();
        Assert.True(GameContext.IS_GAME_OVER);
        Assert.Equal(0, GameContext.CURRENT_SCORE);
        // Then the game-over panel slides in, and the statistics screen loads within 1.6 s.
        Assert.True(Host.RunUntil(() => game.objGameOver.transform.position == Vector3.zero, 1.1f));
        Assert.True(Host.RunUntil(() => Loaded("StatisticScreen"), 1.6f));
        Assert.Contains("play game over", Host.Log);
    }

    [Fact]
    public void Job09_PauseResumeReplayAndHome()
    {
        // Tells Host how to rebuild MainGame when Replay loads it, pointing game at the new
        // controller.
        Host.RegisterScene("MainGame", () => game = Program.BuildScene(1, 1, "EN", caps));
        Scene();
        GameContext.QUANTITY_ENEMY = 20;
        GameObject t = Tank(15);
        Host.Run(1);
        game.ShowDialogPause();
        Assert.True(GameContext.isPause && game.dialogPause.activeSelf && game.fade.activeSelf && !game.EJ.gameObject.activeSelf);
        // Pausing logs an interstitial ad request.
        Assert.Contains("ShowAdmob.ShowInterstitial 0 2", Host.Log);
        Vector3 p = t.transform.position;
        float time = game.time;
        // While paused, neither the tank nor the clock advances.
        Host.Run(1);
        Assert.Equal(p, t.transform.position);
        Assert.Equal(time, game.time);
        game.Resume();
        Host.Run(1);
        Assert.False(GameContext.isPause || game.dialogPause.activeSelf || game.fade.activeSelf || !game.EJ.gameObject.activeSelf);
        Assert.NotEqual(p, t.transform.position);
        Assert.True(game.time > time);
        game.ShowDialogPause();
        // Replay loads MainGame and clears the pause flag.
        game.Replay();
        Host.Frame();
        Assert.True(Loaded("MainGame") && !GameContext.isPause);
        // Lets the rebuilt scene start before it is paused again.
        Host.Frame();
        game.ShowDialogPause();
        // ReturnHomeScreen loads Level and also clears the pause.
        game.ReturnHomeScreen();
        Host.Frame();
        Assert.True(Loaded("Level") && !GameContext.isPause);
        NoExceptions();
    }

    [Fact]
    public void Job10_SoundToggle()
    {
        // A stored 1 shows the sound-off sprite; ChangeSound flips between 1 and 2.
        PlayerPrefs.SetInt("State Sound", 1);
        Scene();
        AudioClip clip = Program.Clip("x");
        Assert.Equal("sound-off", game.spriteSound.spriteName);
        SoundManager.PlaySound(clip);
        game.ChangeSound();
        Assert.Equal("sound-on 2", game.spriteSound.spriteName + " " + PlayerPrefs.GetInt("State Sound"));
        SoundManager.PlaySound(clip);
        game.ChangeSound();
        Assert.Equal("sound-off 1", game.spriteSound.spriteName + " " + PlayerPrefs.GetInt("State Sound"));
        SoundManager.PlaySound(clip);
        SoundManager.PlaySound(game.GetComponent<AudioSource>());
        // The sound is off, on and off again for the three clip plays, and off for the AudioSource
        // play. Only the play made while it was on is logged.
        Assert.Single(Host.Log, l => l.StartsWith("play"));
    }

    [Fact]
    public void Job11_FreezeBonus()
    {
        Scene();
        GameContext.QUANTITY_ENEMY = 20;
        GameObject t = Tank(15);
        Host.Run(1, 0.1f);
        // StopEnemy holds the tank in place with no shots for 9.9 s. By 11.4 s it moves again and
        // the alarm flag is clear.
        t.GetComponent<ControlEnemy>().StopEnemy();
        Vector3 p = t.transform.position;
        Host.Run(9.9f, 0.1f);
        Assert.Equal(p, t.transform.position);
        Assert.Null(GameObject.Find("BulletEnemy(Clone)"));
        Host.Run(1.5f, 0.1f);
        Assert.False(GameContext.BONUS_ALARM_ENEMY);
        Assert.NotEqual(p, t.transform.position);
        GameContext.BONUS_ALARM_ENEMY = true;
        // With the flag set, StartAlarmEnemy keeps it for about 10 s: still set at 9.9 s and
        // cleared by 10.1 s.
        game.StartAlarmEnemy();
        Host.Run(9.9f, 0.1f);
        Assert.True(GameContext.BONUS_ALARM_ENEMY);
        Host.Run(0.2f, 0.1f);
        Assert.False(GameContext.BONUS_ALARM_ENEMY);
    }

    [Fact]
    public void Job12_BombBonus()
    {
        Scene();
        Assert.True(Host.RunUntil(() => GameContext.QUANTITY_ENEMY == 4, 10, 0.05f));
        // The bomb clears all four tanks in one frame and counts each death by type. totalEnemy
        // falls from 20 to 16, and four order-10 explosions appear.
        GameContext.BONUS_TIME_BOMB = true;
        Host.Frame();
        Assert.Empty(Tanks());
        Assert.Equal("4 4 16", string.Join(" ", GameContext.NUMBER_ENEMY_IS_DEAD, GameContext.NUMBER_ENEMY_1
            + GameContext.NUMBER_ENEMY_2 + GameContext.NUMBER_ENEMY_3 + GameContext.NUMBER_ENEMY_4, GameContext.totalEnemy));
        Assert.Equal(4, Host.objects.Count(o => o.name == "Explosion(Clone)" && o.GetComponent<Renderer>().sortingOrder == 10));
        // Spawning then resumes, bringing the spawned count to 8 and the map back to four tanks.
        Assert.True(Host.RunUntil(() => GameContext.QUANTITY_ENEMY == 8, 10, 0.05f));
        Assert.Equal(4, Tanks().Length);
        NoExceptions();
    }

    [Fact]
    public void Rule_BombOnAnEmptyMapCountsNoTank()
    {
        Scene();
        Assert.True(Host.RunUntil(() => GameContext.QUANTITY_ENEMY == 4, 10, 0.05f));
        GameContext.BONUS_TIME_BOMB = true;
        Host.Frame();
        // A second bomb on an empty map changes neither the dead count nor totalEnemy.
        GameContext.BONUS_TIME_BOMB = true;
        Host.Frame();
        Assert.Equal("4 16", GameContext.NUMBER_ENEMY_IS_DEAD + " " + GameContext.totalEnemy);
    }

    [Theory]
    [InlineData("EN", 1, "GAME||OVER|GAME||OVER")]
    [InlineData("VN", 2, "Màn chơi||Hoàn thành|Màn chơi||Hoàn thành")]
    [InlineData("CN", 3, "游戏||开始|游戏||开始")]
    [InlineData("RU", 2, "этап||полный|этап||закончена")]
    [InlineData("EN", 3, "GAME||START|GAME||START")]
    public void Job13_Captions(string lang, int state, string texts)
    {
        Scene(1, 1, lang);
        // State 1 is game over, state 2 is win and state 3 is start. Each shows its language's
        // caption pair, and every caption draws at order 5.
        GameContext.IS_GAME_OVER = state == 1;
        GameContext.IS_WIN = state == 2;
        GameContext.START_GAME = state == 3;
        Host.Frame();
        Assert.Equal(texts, string.Join("|", caps.Select(c => c.text)));
        Assert.All(caps, c => Assert.Equal(5, c.GetComponent<Renderer>().sortingOrder));
    }

    [Fact]
    public void Job14_BulletFlightAndTimedDestroy()
    {
        GameObject b = new GameObject("b");
        b.transform.position = new Vector3(1, 1, 0);
        // Rotated 90 degrees, the bullet flies toward negative x.
        b.transform.rotation = Quaternion.Euler(0, 0, 90);
        b.AddComponent<Bullet>();
        GameObject d = new GameObject("d");
        DestroyByTime timed = d.AddComponent<DestroyByTime>();
        timed.lifeTime = 0.5f;
        timed.isDestroyByTime = true;
        DestroyByTime kept = new GameObject("k").AddComponent<DestroyByTime>();
        kept.lifeTime = 0.1f;
        // The timed object is still there at 0.48 s and gone by 1.48 s. Without isDestroyByTime,
        // kept outlives its 0.1 s lifetime.
        Host.Run(0.48f);
        Assert.True(d);
        Host.Run(1);
        Assert.False(d);
        Assert.True(kept);
        // The bullet has moved 1.184 in 1.48 s, which is 0.8 units per second.
        Assert.Equal(new Vector3(1 - 1.184f, 1, 0), b.transform.position);
        Host.Run(0.56f);
        // By 2.04 s the bullet itself is gone.
        Assert.False(b);
        // DestroyObj removes the object on request, in the next frame.
        kept.DestroyObj();
        Host.Frame();
        Assert.False(kept);
    }

    [Fact]
    public void Job15_ScalingByScreenRatio()
    {
        Screen.SetResolution(750, 1334, false);
        new GameObject("m").AddComponent<RenbeDorMain>();
        GameObject x = new GameObject("x");
        x.transform.localScale = new Vector3(1, 2, 3);
        x.AddComponent<ViScale>();
        GameObject both = new GameObject("both");
        both.AddComponent<ViScaleBoth>().keepBottom = 1;
        Host.Frame();
        // The screen aspect against the 960 by 640 design: 750 * 960 / (1334 * 640) is about
        // 0.843.
        float r = 750f * 960 / (1334f * 640);
        Assert.Equal(r, RenbeDorMain.ratio);
        // ViScale scales only x. ViScaleBoth scales all three axes and, with keepBottom 1, moves
        // up by 480 * (1 - r).
        Assert.Equal(new Vector3(r, 2, 3), x.transform.localScale);
        Assert.Equal(new Vector3(r, r, r), both.transform.localScale);
        Assert.Equal(new Vector3(0, 480 * (1 - r), 0), both.transform.localPosition);
    }

    [Theory]
    [InlineData(0, 3)]
    [InlineData(60, 3)]
    [InlineData(60.1f, 2)]
    [InlineData(120, 2)]
    [InlineData(120.1f, 1)]
    [InlineData(1000, 1)]
    public void Rule_StarsByTime(float time, int stars)
    {
        // Star called on a bare component. Up to 60 s gives 3 stars, up to 120 s gives 2, and
        // longer gives 1; each bound takes the higher count.
        ControlGame g = new GameObject().AddComponent<ControlGame>();
        g.time = time;
        Assert.Equal(stars, g.Star());
    }

    [Theory]
    [InlineData(125.7f, "02:05")]
    [InlineData(59.99f, "00:59")]
    [InlineData(6000.5f, "100:00")]
    public void Rule_ClockLabel(float time, string label)
    {
        Scene();
        // Set 0.02 below so that the frame run next brings the clock to the given time. The label
        // is floored minutes and seconds, and minutes are not capped, so 6000.5 s reads 100:00.
        game.time = time - 0.02f;
        Host.Frame();
        Assert.Equal(label, game.textTime.text);
    }

    [Theory]
    [InlineData(1, 1, 1, 2)]
    [InlineData(2, 5, 5, 6)]
    [InlineData(3, 4, 2, 4)]
    public void Rule_NextLevelUnlockedOnlyWhenTheHighestIsWon(int state, int max, int level, int after)
    {
        // Built without Scene, so MaxUnlock can be stored before the first frame reads it.
        game = Program.BuildScene(state, level, "EN", caps);
        string key = Program.UnlockKeys[state - 1];
        PlayerPrefs.SetInt(key + "MaxUnlock", max);
        Host.Frame();
        // totalEnemy 0 wins the level on the next frame, at time 0, which is 3 stars. Only a win
        // at the highest unlocked level raises MaxUnlock: 1 gives 2 and 5 gives 6, but level 2
        // under max 4 leaves 4.
        GameContext.totalEnemy = 0;
        Host.Frame();
        Assert.Equal(after, PlayerPrefs.GetInt(key + "MaxUnlock"));
        Assert.Equal(3, PlayerPrefs.GetInt(key + "Star" + level));
    }

    [Fact]
    public void Rule_WinWithdrawnWhileATankLivesAndUnlockedOnce()
    {
        Scene();
        GameContext.QUANTITY_ENEMY = 20;
        GameObject t = Tank(15);
        // Forces a win while a tank is still on the map. The win does not stand, and totalEnemy
        // returns to 1.
        GameContext.totalEnemy = 0;
        Host.Run(0.04f);
        Assert.False(GameContext.IS_WIN);
        Assert.Equal(1, GameContext.totalEnemy);
        Shoot(t);
        Assert.True(Host.RunUntil(() => Loaded("StatisticScreen"), 4));
        // The real kill then wins, and the unlock rises only once, from 1 to 2.
        Assert.Equal(2, PlayerPrefs.GetInt("levelEasyMaxUnlock"));
    }

    [Fact]
    public void Rule_EachTankDiesOnItsLastHitAndCountsItsType()
    {
        Scene();
        GameContext.QUANTITY_ENEMY = 20;
        for (int k = 0; k < 16; k++)
        {
            GameObject t = Tank(k);
            // k % 4 is the colour: red takes 4 hits, yellow 3, blue 2 and white 1. The tank must
            // survive every hit before the last.
            for (int hit = 1; hit < 4 - k % 4; hit++)
            {
                Shoot(t);
                Assert.True(t);
            }
            Shoot(t);
            Assert.False(t);
            Host.Run(0.2f);
        }
        // Sixteen kills, four of each type, leave totalEnemy at 4 of 20.
        Assert.Equal("4 4 4 4 4", string.Join(" ", GameContext.NUMBER_ENEMY_1, GameContext.NUMBER_ENEMY_2,
            GameContext.NUMBER_ENEMY_3, GameContext.NUMBER_ENEMY_4, GameContext.totalEnemy));
    }

    [Fact]
    public void Rule_TwoHitsInOneFrameCountOneDeath()
    {
        Scene();
        GameObject t = Tank(15);
        // A white type-4 tank dies on one hit. Two bullets in the same frame still lower
        // totalEnemy only once.
        Shoot(t, "BulletPlayer", 2);
        Assert.False(t);
        Assert.Equal(19, GameContext.totalEnemy);
    }

    [Fact]
    public void Rule_SpawnsStayWithinMapAndLevelLimits()
    {
        Scene();
        Assert.True(Host.RunUntil(() => GameContext.QUANTITY_ENEMY == 4, 10, 0.05f));
        // A death flag raised with four tanks alive adds no fifth.
        GameContext.ENEMY_IS_DEAD = true;
        Host.Run(3, 0.05f);
        Assert.Equal("4 4 4", string.Join(" ", GameContext.QUANTITY_ENEMY, Tanks().Length, init.listEnemyAlive.Count));
        GameObject t = Tanks()[0].gameObject;
        while (t)
        {
            Shoot(t);
        }
        Host.Frame();
        // At the level's limit of 20 spawns, the killed tank is not replaced.
        GameContext.QUANTITY_ENEMY = 20;
        Host.Run(3, 0.05f);
        Assert.Equal("20 3 3", string.Join(" ", GameContext.QUANTITY_ENEMY, Tanks().Length, init.listEnemyAlive.Count));
        // A replacement that ends its wait while a wave spawn waits to remove its icon takes no place past the limit.
        GameContext.QUANTITY_ENEMY = 19;
        // The bomb clears the three tanks; one spawn then reaches 20, and the later death flag
        // adds nothing.
        GameContext.BONUS_TIME_BOMB = true;
        Host.Run(2.3f, 0.05f);
        GameContext.ENEMY_IS_DEAD = true;
        Host.Run(3, 0.05f);
        Assert.Equal("20 1 1", string.Join(" ", GameContext.QUANTITY_ENEMY, Tanks().Length, init.listEnemyAlive.Count));
        NoExceptions();
    }

    [Fact]
    public void Rule_PauseOpensOnceAndNotAfterTheEnd()
    {
        Scene();
        game.ShowDialogPause();
        game.ShowDialogPause();
        game.Resume();
        GameContext.IS_WIN = true;
        game.ShowDialogPause();
        // The second open while paused and the open after the win both do nothing, so only the
        // first logs an ad request.
        Assert.Single(Host.Log, l => l.StartsWith("ShowAdmob"));
        Assert.False(game.dialogPause.activeSelf || GameContext.isPause);
    }
}
