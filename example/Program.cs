// The start: does the engine's part for the main game scene. It sets the preferences the level reads,
// builds the scene from the game's own components, then runs frames until the level is won or lost.
// The player's tank is not part of this code, so the example plays its part by putting a player bullet
// on a live enemy now and then.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// World width of one grid cell; every position in the scene is a cell index times this, with x
    /// taken from the column and y from the negated row.
    /// </summary>
    private const float Cell = 0.56f;
    /// <summary>
    /// The playable grid is 13 by 13 with indices 0 to 12; the stone ring sits at index -1 and 13
    /// around it.
    /// </summary>
    private const int Cells = 13;
    /// <summary>
    /// Walls go on this layer, and each enemy gets the matching mask 1 &lt;&lt; 8 = 256, so the two
    /// must change together.
    /// </summary>
    private const int BoundaryLayer = 8;

    public static int Main(string[] args)
    {
        string difficulty = args.Length > 0 ? args[0] : "easy";
        int level = args.Length > 1 ? int.Parse(args[1]) : 1;
        string language = args.Length > 2 ? args[2] : "EN";
        // IndexOf gives -1 for any other word, including another case such as "Easy", so
        // stateLevel is 1 to 3 for a known difficulty and 0 otherwise; "hard" gives 2 + 1 = 3.
        int stateLevel = Array.IndexOf(new[] { "easy", "normal", "hard" }, difficulty) + 1;
        if (stateLevel == 0)
        {
            Console.Error.WriteLine("usage: [easy|normal|hard] [level] [EN|VN|CN|RU]");
            // Exit code 2 keeps a usage error apart from 1 (not won) and 0 (won).
            return 2;
        }
        // stateLevel 1 to 3 picks "levelEasy", "levelNormal" or "levelHard", the same prefixes
        // SaveGame writes under.
        string unlockKey = UnlockKeys[stateLevel - 1];

        Host.Reset();
        // BuildScene fills this with the six caption TextMeshes, which are printed after the run.
        List<TextMesh> captions = new List<TextMesh>();
        ControlGame game = BuildScene(stateLevel, level, language, captions);
        // Made once as a template; each pass of the loop copies it onto a tank.
        GameObject bullet = PlayerBullet();

        // The last spawn count printed, so a line is written only when GameContext.QUANTITY_ENEMY
        // changes.
        int spawned = 0;
        // Stops when the game loads the statistics scene or the game clock reaches 600 seconds,
        // whichever comes first, so a level that never ends still returns.
        while (Application.loadedLevelName != "StatisticScreen" && Time.time < 600)
        {
            Host.Run(0.4f);
            // Looked up again on every pass, since tanks spawn and are destroyed between passes.
            ControlEnemy[] tanks = Object.FindObjectsOfType(typeof(ControlEnemy)) as ControlEnemy[];
            if (GameContext.QUANTITY_ENEMY != spawned)
            {
                spawned = GameContext.QUANTITY_ENEMY;
                Console.WriteLine("enemies spawned: " + spawned + ", on the map: " + tanks.Length + ", clock " + game.textTime.text);
            }
            // No shot once the level is won or while no enemy is on the map; the length check also
            // keeps Random.Range below from getting an empty range.
            if (tanks.Length > 0 && !GameContext.IS_WIN)
            {
                // The integer Random.Range leaves out its upper bound, so the index runs from 0 to
                // tanks.Length - 1, and the copy is placed at that tank's position.
                Object.Instantiate(bullet, tanks[UnityEngine.Random.Range(0, tanks.Length)].transform.position, Quaternion.identity);
            }
        }

        Console.WriteLine("time: " + game.textTime.text);
        Console.WriteLine("score: " + GameContext.CURRENT_SCORE);
        // Keys follow SaveGame's format: unlockKey "levelEasy" and level 3 give "levelEasyStar3";
        // PlayerPrefs.GetInt gives 0 when nothing was saved.
        Console.WriteLine("saved stars for level " + level + ": " + PlayerPrefs.GetInt(unlockKey + "Star" + level)
            + ", saved score: " + PlayerPrefs.GetInt(unlockKey + "Score" + level));
        // BuildScene set this key to the played level before the run.
        Console.WriteLine(unlockKey + "MaxUnlock: " + PlayerPrefs.GetInt(unlockKey + "MaxUnlock"));
        foreach (TextMesh caption in captions)
        {
            Console.WriteLine("caption " + caption.name + ": " + caption.text);
        }
        // Only a win gives 0; a loss and a run cut off at 600 seconds both give 1.
        return GameContext.IS_WIN ? 0 : 1;
    }

    public static readonly string[] UnlockKeys = { "levelEasy", "levelNormal", "levelHard" };

    /// <summary>
    /// The player's shot: a short-lived "BulletPlayer" trigger.
    /// </summary>
    public static GameObject PlayerBullet()
    {
        GameObject bullet = Prefab("BulletPlayer", "BulletPlayer", 0.2f);
        bullet.AddComponent<Bullet>();
        DestroyByTime life = bullet.AddComponent<DestroyByTime>();
        life.lifeTime = 0.1f;
        life.isDestroyByTime = true;
        return bullet;
    }

    /// <summary>
    /// Takes an object from Host.Prefab and gives it the tag and a square trigger box of side size;
    /// the player's shot, the enemy shot and every enemy tank are made here.
    /// </summary>
    public static GameObject Prefab(string name, string tag, float size)
    {
        GameObject go = Host.Prefab(name);
        go.tag = tag;
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(size, size);
        box.isTrigger = true;
        return go;
    }

    public static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject go = new GameObject(name);
        // The parent is set before localPosition; in Unity, setting a parent keeps the world
        // position, so the other order would turn the offset into a world position.
        go.transform.parent = parent.transform;
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>
    /// Effect templates get a Renderer and a DestroyByTime with the given lifeTime; the appear,
    /// explosion, score text and shield objects come from here.
    /// </summary>
    private static GameObject Effect(string name, float lifeTime)
    {
        GameObject go = Host.Prefab(name);
        go.AddComponent<Renderer>();
        DestroyByTime life = go.AddComponent<DestroyByTime>();
        life.lifeTime = lifeTime;
        life.isDestroyByTime = true;
        return go;
    }

    /// <summary>
    /// Only the name is set; these clips are the named sounds handed to the scripts.
    /// </summary>
    public static AudioClip Clip(string name)
    {
        AudioClip clip = new AudioClip();
        clip.name = name;
        return clip;
    }

    /// <summary>
    /// Sets the preferences the level reads (difficulty 1 to 3, level, language, and that level as the
    /// highest unlocked) and builds the main game scene; the captions are added to the list.
    /// </summary>
    public static ControlGame BuildScene(int stateLevel, int level, string language, List<TextMesh> captions)
    {
        // "state level" takes the difficulty 1 to 3, "LevelMap" the level number.
        PlayerPrefs.SetInt("state level", stateLevel);
        PlayerPrefs.SetInt("LevelMap", level);
        PlayerPrefs.SetString("language", language);
        // Marks the played level as the highest unlocked for its difficulty; normal level 5 sets
        // "levelNormalMaxUnlock" to 5.
        PlayerPrefs.SetInt(UnlockKeys[stateLevel - 1] + "MaxUnlock", level);

        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // Centres the camera on the grid: 0.56 * 12 / 2 = 3.36, so it sits at (3.36, -3.36) and 10
        // units back.
        camera.transform.position = new Vector3(Cell * (Cells - 1) / 2, -Cell * (Cells - 1) / 2, -10);

        GameObject appear = Effect("Appear", 1f);
        GameObject explosion = Effect("Explosion", 0.5f);
        GameObject textScore = Effect("TextScore", 1f);
        textScore.AddComponent<TextMesh>();

        // The map: a grid of "tuong i j" cells, row i downwards and column j to the right, ringed by
        // stone, with a few bricks and stones inside.
        for (int i = 0; i < Cells; i++)
        {
            for (int j = 0; j < Cells; j++)
            {
                // PosTank reads the row and column back from this name, so it must stay "tuong", a
                // row and a column, split by single spaces.
                GameObject cell = new GameObject("tuong " + i + " " + j);
                // Row i goes down and column j goes right: cell "tuong 2 3" sits at (1.68, -1.12).
                cell.transform.position = new Vector3(j * Cell, -i * Cell, 0);
                BoxCollider2D box = cell.AddComponent<BoxCollider2D>();
                // The 0.1 box is a small trigger at the cell's centre, far smaller than the 0.56
                // cell itself.
                box.size = new Vector2(0.1f, 0.1f);
                box.isTrigger = true;
            }
        }
        AudioClip buzz = Clip("buzz");
        // k runs from -1 to 13 so the ring closes at the corners; each corner is placed by two
        // calls, (-1, -1) by the first and the third, giving 60 walls on 56 spots.
        for (int k = -1; k <= Cells; k++)
        {
            Wall("stone", k, -1, buzz);
            Wall("stone", k, Cells, buzz);
            Wall("stone", -1, k, buzz);
            Wall("stone", Cells, k, buzz);
        }
        // Columns 3, 5, 7 and 9 in rows 4 and 8: eight bricks.
        for (int k = 3; k < Cells - 3; k += 2)
        {
            Wall("brick", 4, k, buzz);
            Wall("brick", 8, k, buzz);
        }
        // Stones at row 6, columns 2 and 10.
        Wall("stone", 6, 2, buzz);
        Wall("stone", 6, Cells - 3, buzz);

        // The remaining-enemy icons must exist before InitEnemy starts, and InitEnemy's list before
        // ControlGame and the tanks start, so the objects are made in that order.
        GameObject hud = new GameObject("AvatarEnemy");
        ControlAvatarEnemy avatars = hud.AddComponent<ControlAvatarEnemy>();
        avatars.avatarEnemy = Host.Prefab("IconEnemy");
        avatars.avatarEnemy.tag = "Avatar Enemy";
        avatars.nullAvatarEnemy = Host.Prefab("IconEmpty");
        avatars.objStateLv = Child(hud, "StateLevel", Vector3.zero);
        avatars.transTextLevel = Child(hud, "TextLevel", new Vector3(40, 0, 0)).transform;
        avatars.transTextTime = Child(hud, "TextTime", new Vector3(40, -40, 0)).transform;
        avatars.transTextNumberTank = Child(hud, "TextNumberTank", new Vector3(40, -80, 0)).transform;
        avatars.transBtnPause = Child(hud, "BtnPause", new Vector3(-40, 0, 0)).transform;
        avatars.transBtnSound = Child(hud, "BtnSound", new Vector3(-40, -40, 0)).transform;
        avatars.transBgStateLevel = Child(hud, "BgStateLevel", new Vector3(-40, -80, 0)).transform;
        avatars.transBtnFire = Child(hud, "BtnFire", new Vector3(-40, -120, 0)).transform;
        avatars.sprStateLevel = avatars.objStateLv.AddComponent<UISprite>();

        GameObject handle = new GameObject("Handle");
        InitEnemy init = handle.AddComponent<InitEnemy>();
        init.appear = appear;
        init.explosion = explosion;
        // Three spawn points along row 0: k * 12 / 2 is integer math giving 0, 6 and 12, so times
        // Cell the x values are 0, 3.36 and 6.72, the left, middle and right columns.
        init.posBornEnemy = new Transform[3];
        for (int k = 0; k < 3; k++)
        {
            init.posBornEnemy[k] = Child(handle, "PosBorn " + k, new Vector3(k * (Cells - 1) / 2 * Cell, 0, 0)).transform;
        }
        // All sixteen enemy prefabs, grouped type by type.
        init.enemy = EnemyPrefabs(explosion, textScore);

        GameObject posTankUser = new GameObject("Pos Tank User");
        // The player's spot: integer (13 - 1) / 2 = 6, so column 6 of bottom row 12, at (3.36,
        // -6.72).
        posTankUser.transform.position = new Vector3((Cells - 1) / 2 * Cell, -(Cells - 1) * Cell, 0);

        GameObject control = new GameObject("ControlGame");
        // The "game over" clip sits on the AudioSource, while "game complete" is kept in its own
        // field.
        control.AddComponent<AudioSource>().clip = Clip("game over");
        ControlGame game = control.AddComponent<ControlGame>();
        game.gameComplete = Clip("game complete");
        game.textTime = Child(control, "Time", Vector3.zero).AddComponent<UILabel>();
        game.textLevel = Child(control, "Level", Vector3.zero).AddComponent<UILabel>();
        game.textNumberTank = Child(control, "NumberTank", Vector3.zero).AddComponent<UILabel>();
        game.spriteSound = Child(control, "BtnSound", Vector3.zero).AddComponent<UISprite>();
        game.EJ = Child(control, "Joystick", Vector3.zero).AddComponent<EasyJoystick>();
        // GameOver and GameWin start 800 units above the control object.
        game.objGameOver = Child(control, "GameOver", new Vector3(0, 800, 0));
        game.objGameWin = Child(control, "GameWin", new Vector3(0, 800, 0));
        game.dialogPause = Child(control, "DialogPause", Vector3.zero);
        // The pause dialog and the fade start inactive; GameUtil.ShowDialog turns a dialog on and
        // sets GameContext.isPause.
        game.dialogPause.SetActive(false);
        game.fade = Child(control, "Fade", Vector3.zero);
        game.fade.SetActive(false);
        game.appear = appear;
        game.tankUser = Host.Prefab("TankUser");
        game.shieldTank = Effect("Shield", 5f);

        // Two caption sets: one run by ControlText, one by TextInGameScreen.
        for (int set = 0; set < 2; set++)
        {
            // Set 0 is named "Captions" and gets ControlText, set 1 "CaptionsInGame" and gets
            // TextInGameScreen; each has three labels at x -1, 0 and 1 under its parent.
            GameObject texts = new GameObject(set == 0 ? "Captions" : "CaptionsInGame");
            for (int k = 1; k <= 3; k++)
            {
                GameObject label = Child(texts, "label " + k, new Vector3(k - 2, 0, 0));
                label.AddComponent<Renderer>();
                // Every label's TextMesh goes into the caller's list, so Main prints both sets,
                // six captions in all.
                captions.Add(label.AddComponent<TextMesh>());
                if (set == 0)
                {
                    label.AddComponent<ControlText>();
                }
                else
                {
                    label.AddComponent<TextInGameScreen>();
                }
            }
        }
        return game;
    }

    /// <summary>
    /// A wall whose name and tag are both the given tag, on BoundaryLayer, with a full-cell box and
    /// a DestroyByBullet holding the buzz clip.
    /// </summary>
    public static void Wall(string tag, int i, int j, AudioClip buzz)
    {
        GameObject wall = new GameObject(tag);
        wall.tag = tag;
        wall.layer = BoundaryLayer;
        wall.transform.position = new Vector3(j * Cell, -i * Cell, 0);
        // This box keeps the default non-trigger setting, unlike the cell and bullet boxes, and
        // fills the whole 0.56 cell.
        wall.AddComponent<BoxCollider2D>().size = new Vector2(Cell, Cell);
        wall.AddComponent<DestroyByBullet>().buzz = buzz;
    }

    /// <summary>
    /// Enemy1_red ... Enemy4_white: the tank with its driver, cell reader, collider and animator; a wall
    /// probe ahead of it, the muzzle, and a child holding the health and score.
    /// </summary>
    private static GameObject[] EnemyPrefabs(GameObject explosion, GameObject textScore)
    {
        // The colour index c runs 0 to 3, and it also sets health below.
        string[] colours = { "red", "yellow", "blue", "white" };
        // One shot template is shared by all sixteen tanks: a 0.1 trigger tagged "BulletEnemy",
        // without the DestroyByTime that the player's shot has.
        GameObject shot = Prefab("BulletEnemy", "BulletEnemy", 0.1f);
        shot.AddComponent<Bullet>();
        AudioClip boom = Clip("explosion");
        List<GameObject> prefabs = new List<GameObject>();
        // Type is the outer loop and colour the inner one, so the prefab index is (type - 1) * 4 +
        // c; "Enemy2_blue" is index 6.
        for (int type = 1; type <= 4; type++)
        {
            for (int c = 0; c < colours.Length; c++)
            {
                GameObject tank = Prefab("Enemy" + type + "_" + colours[c], "Enemy", 0.5f);
                tank.AddComponent<Animator>();
                ControlEnemy driver = tank.AddComponent<ControlEnemy>();
                driver.posTank = tank.AddComponent<PosTank>();
                driver.speed = 1.5f;
                driver.bullet = shot;
                driver.explore = explosion;
                driver.layerBoudary = 1 << BoundaryLayer;
                // The wall probe sits 0.4 ahead of the tank along its local y, and the muzzle 0.3
                // ahead.
                driver.checkWall = Child(tank, "checkWall", new Vector3(0, 0.4f, 0));
                driver.bulletPos = Child(tank, "bulletPos", new Vector3(0, 0.3f, 0)).transform;
                // The body child carries its own 0.5 trigger and the BaseClass, separate from the
                // trigger on the tank object itself.
                GameObject body = Child(tank, "body", Vector3.zero);
                BoxCollider2D box = body.AddComponent<BoxCollider2D>();
                box.size = new Vector2(0.5f, 0.5f);
                box.isTrigger = true;
                BaseClass health = body.AddComponent<BaseClass>();
                // Health falls with the colour: red 4, yellow 3, blue 2, white 1.
                health.healthEnemy = 4 - c;
                // Score rises with the type: an Enemy3 tank is worth 300.
                health.score = 100 * type;
                health.explosion = explosion;
                // All tanks share the one score TextMesh from the TextScore template.
                health.textScore = textScore.GetComponent<TextMesh>();
                health.soundExplosion = boom;
                prefabs.Add(tank);
            }
        }
        return prefabs.ToArray();
    }
}
