/*
 * Runs the flow of one level. Start resets GameContext, reads difficulty, the chosen map and
 * unlock progress from PlayerPrefs, and sets totalEnemy from the difficulty. Update respawns the
 * player while lives remain or flags game over. It also notices totalEnemy reaching 0 to flag a
 * win, save stars and score and unlock the next map, and advances the clock. FixedUpdate reacts
 * once to either ending: it slides in the end panel, plays a sound, hides the joystick and loads
 * StatisticScreen. It cancels a win while ControlEnemy objects remain. The pause, resume, replay
 * and sound methods serve the UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ControlGame : MonoBehaviour
{
    /// <summary>
    /// Lets the unlock step in Update run at most once for this component, even if a cancelled win
    /// lets Update reach that step again.
    /// </summary>
    private bool isUpdate = true;

    //singleton mInstance
    private static ControlGame mInstance = null;

    /// <summary>
    /// Finds the ControlGame in the scene on first use and caches it; while none exists it returns
    /// null and searches again on each call.
    /// </summary>
    public static ControlGame Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(ControlGame)) as ControlGame;

            }
            return mInstance;
        }
    }

    #region properties

    public int level;
    /// <summary>
    /// Seconds played, advanced only by SetTextTime while the game is running; Star reads it to
    /// rate the level.
    /// </summary>
    public float time;
	public IList<GameObject> listEnemyAlive;

    public UILabel textTime;
    public UILabel textLevel;
    public UILabel textNumberTank;

    private Transform posTankUserToBorn;
    public GameObject tankUser;
    public GameObject appear;
    public GameObject shieldTank;

    /// <summary>
    /// Map number chosen before this scene loaded, read from the LevelMap key in Start.
    /// </summary>
    private int getLevelMap;

    private int curentLevelMax;
    /// <summary>
    /// Highest unlocked map for the current difficulty, read in Start and raised by one when that
    /// map is won.
    /// </summary>
    private int curLevelMax;
    /// <summary>
    /// Difficulty from the state level key: 1, 2 and 3 choose the easy, normal and hard enemy
    /// totals and save slots; any other value matches no branch.
    /// </summary>
    public int stateLevel;

    private AudioSource gameOver;
    public AudioClip gameComplete;

    public GameObject objGameOver;
    public GameObject objGameWin;

    public EasyJoystick EJ;

    //ngôn ngữ
	public string language;

    /// <summary>
    /// Set once an ending starts, so FixedUpdate moves the panel, plays the sound and schedules the
    /// scene change only once.
    /// </summary>
    private bool isPlayEndGame;

    public GameObject dialogPause;
	public GameObject fade;


    //sound
	private int countSound;
	/// <summary>
	/// Shows the sound-on or sound-off sprite; ChangeSound and SetSound keep it in step with the
	/// State Sound key.
	/// </summary>
	public UISprite spriteSound;
    #endregion


	// Use this for initialization
	void Start ()
	{ 
        // Resetting shared state comes first, because the lines below then overwrite totalEnemy
        // and IS_WIN for this level.
        GameContext.reset();
        language = PlayerPrefs.GetString("language");
		gameOver = gameObject.GetComponent<AudioSource>();

        // PlayerPrefs.GetInt gives 0 for a missing key, which leaves stateLevel outside 1 to 3.
        stateLevel = PlayerPrefs.GetInt("state level");
		getLevelMap = PlayerPrefs.GetInt("LevelMap");
		time = 0;
		GameContext.IS_WIN = false;

		if (stateLevel == 1) {
            curLevelMax = PlayerPrefs.GetInt("levelEasyMaxUnlock");
            GameContext.totalEnemy = GameContext.EASY_LEVEL;
		} else if (stateLevel == 2) {
            curLevelMax = PlayerPrefs.GetInt("levelNormalMaxUnlock");
            GameContext.totalEnemy = GameContext.NORMAL_LEVEL;
		} else if (stateLevel == 3) {
            curLevelMax = PlayerPrefs.GetInt("levelHardMaxUnlock");
            GameContext.totalEnemy = GameContext.HARD_LEVEL;
		}

		// Throws if no object named Handle or Pos Tank User is in the scene.
		listEnemyAlive = GameObject.Find ("Handle").GetComponent<InitEnemy>().listEnemyAlive;
        posTankUserToBorn = GameObject.Find("Pos Tank User").transform;
        SetText();
        SetSound();

	}

    void FixedUpdate()
    {
        if (!isPlayEndGame)
        {
            // Update sets this flag once the last life is gone.
            if (GameContext.IS_GAME_OVER)
            {
                iTween.MoveTo(objGameOver, iTween.Hash(
                    "position", Vector3.zero,
                    "time", 1.0f,
                    "easytype", iTween.EaseType.linear));
                

                isPlayEndGame = true;
                fade.SetActive(true);

                // loadLevel waits 2.5 seconds, longer than the 1 second panel move, before
                // StatisticScreen loads.
                StartCoroutine(loadLevel("StatisticScreen"));
                SoundManager.PlaySound(gameOver);
				EJ.gameObject.SetActive (false);
            }

            if (GameContext.IS_WIN)
            {
                // A win is confirmed only when no ControlEnemy remains in the scene. Otherwise
                // IS_WIN is cleared and totalEnemy is set to the live count, so Update raises the
                // win again only after those tanks bring it back to 0.
                ControlEnemy[] controlEnemies = FindObjectsOfType(typeof(ControlEnemy)) as ControlEnemy[];

                if (controlEnemies.Length > 0)
                {
                    GameContext.IS_WIN = false;
                    GameContext.totalEnemy = controlEnemies.Length;
                }
                else
                {
                    iTween.MoveTo(objGameWin, iTween.Hash(
                        "position", Vector3.zero,
                        "time", 1.0f,
                        "easytype", iTween.EaseType.linear));
					

					fade.SetActive (true);
                    isPlayEndGame = true;
                    StartCoroutine(loadLevel("StatisticScreen"));
                    SoundManager.PlaySound(gameComplete);
                    EJ.gameObject.SetActive (false);
                }

            }
        }
        
    }

	// Update is called once per frame
	void Update ()
	{
        // PLAYER_IS_DEAD is consumed here. With NUMBER_PLAYER_ALIVE at 2, the next two deaths each
        // start a respawn and lower it; the third death finds 0, ends the game and clears the
        // score.
        if (GameContext.PLAYER_IS_DEAD)
        {
            if (GameContext.NUMBER_PLAYER_ALIVE > 0)
            {
                StartCoroutine(BornTankUser());
                GameContext.PLAYER_IS_DEAD = false;
                GameContext.NUMBER_PLAYER_ALIVE--;
            }
            else
            {
                GameContext.IS_GAME_OVER = true;
                GameContext.CURRENT_SCORE = 0;
            }
        }

        // The three branches differ only in the save call and the unlock key. Each runs once per
        // win, because the IS_WIN check blocks repeats until FixedUpdate clears the flag.
        if (stateLevel == 1) {
			if (GameContext.totalEnemy == 0
				&& !GameContext.IS_WIN) {
               
                GameContext.IS_WIN = true;

                // Star() reads the time at this frame; the early return below stops the clock once
                // IS_WIN is set.
                SaveGame.saveLevelEasy(getLevelMap, Star(), GameContext.CURRENT_SCORE);

                if (isUpdate)
                {
                    // Unlocks only when the map just won is the highest unlocked one: with
                    // curLevelMax 5, winning map 5 stores 6, while winning map 3 stores nothing.
                    if (curLevelMax == getLevelMap) {
                        curLevelMax++;
                        PlayerPrefs.SetInt("levelEasyMaxUnlock", curLevelMax);
                    }
                    isUpdate = false;
                }	
			}
		} else if (stateLevel == 2) {
			if (GameContext.totalEnemy == 0
				&& !GameContext.IS_WIN) {
                
                GameContext.IS_WIN = true;

                SaveGame.saveLevelNormal(getLevelMap, Star(), GameContext.CURRENT_SCORE);

                if (isUpdate)
                {
                    if (curLevelMax == getLevelMap) {
                        curLevelMax++;
                        PlayerPrefs.SetInt("levelNormalMaxUnlock", curLevelMax);
                    }
                    isUpdate = false;
                }	
			}
		} else if (stateLevel == 3) {
			if (GameContext.totalEnemy == 0
				&& !GameContext.IS_WIN) {
                GameContext.IS_WIN = true;

                SaveGame.saveLevelHard(getLevelMap, Star(), GameContext.CURRENT_SCORE);

                if (isUpdate)
                {
                    if (curLevelMax == getLevelMap) {
                        curLevelMax++;
                        PlayerPrefs.SetInt("levelHardMaxUnlock", curLevelMax);
                    }
                    isUpdate = false;
                }	
			}
		}
	
		//Check is pause game or game over
		if (GameContext.isPause || GameContext.IS_WIN || GameContext.IS_GAME_OVER)
		{
			// Returning here freezes the clock and the lives label while paused or after either
			// ending.
			return;
		}


        SetTextTime();
	}


    /// <summary>
    /// Waits 1 second, shows the appear effect at the spawn point, waits 2 more seconds, then
    /// spawns the player tank with a shield parented to it so the shield moves with the tank.
    /// </summary>
    IEnumerator BornTankUser()
    {
        yield return new WaitForSeconds(1.0f);
        Instantiate(appear, posTankUserToBorn.position, posTankUserToBorn.rotation);
        yield return new WaitForSeconds(2.0f);
        GameObject tank = Instantiate(tankUser, posTankUserToBorn.position, posTankUserToBorn.rotation) as GameObject;
        // Restores the prefab's name without the (Clone) suffix Unity adds to instantiated
        // objects.
        tank.name = tankUser.name;
        GameObject shield = (GameObject)Instantiate(shieldTank, posTankUserToBorn.position, posTankUserToBorn.rotation);
        shield.transform.parent = tank.transform;
    }

    IEnumerator loadLevel(string levelName)
    {
        yield return new WaitForSeconds(2.5f);
		Application.LoadLevel (levelName);
    }

    /// <summary>
    /// Rates by play time: up to 60 seconds gives 3 stars, over 60 up to 120 gives 2, longer gives
    /// 1; for example 75 seconds gives 2.
    /// </summary>
    public int Star()
    {
        int n = 0;
        if (time <= 60)
        {
            n = 3;
        }
        else if (time <= 120 && time > 60)
        {
            n = 2;
        }
        else if (time > 120)
        {
            n = 1;
        }
        return n;
    }

    private void SetTextTime()
    {
        // Adds this frame's duration and shows the total as mm:ss: 125.4 seconds gives min 2 and
        // sec 5, shown as 02:05. Minutes above 99 show three digits.
        time += Time.deltaTime;

        int min = (int)time / 60;
        int sec = (int)time % 60;
        string tempMin;
        string tempSec;

        if (min < 10)
        {
            tempMin = "0" + min;
        }
        else
        {
            tempMin = "" + min;
        }

        if (sec < 10)
        {
            tempSec = "0" + sec;
        }
        else
        {
            tempSec = "" + sec;
        }

        textTime.text = tempMin + ":" + tempSec;

        // A value of -1 is shown as 0, so the label never shows a negative count.
        if (GameContext.NUMBER_PLAYER_ALIVE == -1)
        {
            textNumberTank.text = "" + (GameContext.NUMBER_PLAYER_ALIVE + 1);
        }
        else
        {
            textNumberTank.text = "" + GameContext.NUMBER_PLAYER_ALIVE;
        }
    }

    private void SetText()
    {
        textLevel.text = "" + PlayerPrefs.GetInt("LevelMap");
    }


    /// <summary>
    /// Shows the dialog pause and active all ui pause.
    /// </summary>
    public void ShowDialogPause()
    {
        // Opening is refused while paused or after the game has ended. Otherwise it shows the
        // interstitial ad and the dialog, turns on the fade and hides the joystick.
        if (!GameContext.isPause
            && !GameContext.IS_WIN
            && !GameContext.IS_GAME_OVER)
        {
            ShowAdmob.Instance.ShowInterstitial(0, 2);
            GameUtil.Instance().ShowDialog(dialogPause);

			fade.SetActive (true);
			EJ.gameObject.SetActive (false);
        }
    }

    /// <summary>
    /// Returns the home screen, when click to pause ui.
    /// </summary>
    public void ReturnHomeScreen()
    {
        StartCoroutine(GameUtil.Instance().HideDialog(dialogPause));
        // GameContext.replay runs before the load, so the shared state is changed before the Level
        // scene starts.
        GameContext.replay();
		Application.LoadLevel ("Level");
    }

    /// <summary>
    /// Replay the specified level, when click to pause ui.
    /// </summary>
    public void Replay()
    {
        GameContext.replay();
		Application.LoadLevel ("MainGame");
    }

    /// <summary>
    /// Resume the specified level, when click to pause ui.
    /// </summary>
    public void Resume()
    {
        // Undoes ShowDialogPause: hides the dialog, clears the fade and shows the joystick again.
        StartCoroutine(GameUtil.Instance().HideDialog(dialogPause));
        fade.SetActive(false);
        EJ.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Changes the sound.
    /// </summary>
    public void ChangeSound()
    {
		// Cycles through two positions: the first click stores 1 and shows sound-off, the second
		// stores 2, shows sound-on and returns the counter to 0.
		countSound++;
		if (countSound == 1) {
			print ("sound off");
			PlayerPrefs.SetInt("State Sound",1);
			spriteSound.spriteName = "sound-off";
		} else if (countSound == 2) {
			PlayerPrefs.SetInt("State Sound",2);
			countSound = 0;
			print("sound on");
			spriteSound.spriteName = "sound-on";

		}
       
    }

	public void SetSound(){
		// Restores the sprite from the stored state. Setting countSound to 1 for the off state
		// makes the next ChangeSound click turn sound on. A missing key reads 0 and changes
		// nothing.
		int gstate = PlayerPrefs.GetInt ("State Sound");
		if (gstate == 1) {
			spriteSound.spriteName = "sound-off";
			countSound = 1;
		} else if (gstate == 2) {
			spriteSound.spriteName = "sound-on";
		}
	}

	public void StartAlarmEnemy(){
		// Stopping by name before starting restarts the 10 second timer rather than running two
		// alarms; both calls use the string form, which the stop needs to find the running
		// coroutine.
		StopCoroutine ("AlarmEnemy");
		StartCoroutine ("AlarmEnemy");
	}

    IEnumerator AlarmEnemy(){
		yield return new WaitForSeconds (10f);
		// Clears the enemy alarm bonus 10 seconds after the last StartAlarmEnemy call.
		GameContext.BONUS_ALARM_ENEMY = false;
	}
}
