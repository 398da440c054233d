/*
 * Drives an AI tank on a grid: in each unpaused frame it fires bullets on a random interval and
 * moves along a straight line of named waypoint objects, then picks a new random direction. Update
 * calls Move, which sends control to one of MoveUp, MoveDown, MoveLeft or MoveRight according to
 * four direction flags. Each of these rebuilds its waypoint list from the grid cell in posTank,
 * walks the list with MoveTowards, and calls GetDir when it hits a boundary, runs out of waypoints
 * or has gone too long without turning. The flags, index, dontMove and speed are shared by all of
 * these methods and by the coroutines that pause movement while the tank turns.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class ControlEnemy : MonoBehaviour
{
    private const int DIRECTION_UP = 0;
    private const int DIRECTION_DOWN = 1;
    private const int DIRECTION_LEFT = 2;
    private const int DIRECTION_RIGHT = 3;
    /// <summary>
    /// The point where new bullets are spawned; its rotation becomes the bullet's rotation.
    /// </summary>
    public Transform bulletPos;
    public GameObject bullet;

    private float rand;
    public GameObject explore;
    /// <summary>
    /// Seconds between shots, chosen once per tank in Start in the range 1.5 to 2.5.
    /// </summary>
    private float fireRate;
    /// <summary>
    /// Time.time after which the next shot may fire; it starts at 0, so the tank fires on its first
    /// active frame.
    /// </summary>
    private float nextFire;
    public float speed;
    private float currentRotZ;
    private bool isMove;
    /// <summary>
    /// Base speed captured in Start; coroutines and sand contact set speed relative to it, so
    /// changing speed elsewhere after Start does not change the base.
    /// </summary>
    private float currentSpeed;

    // check time rotate
    private float timeRotate;
    /// <summary>
    /// Candidate Z angles used by randomRotZ.
    /// </summary>
    private float[] rotZ = { 0.0f, 90, 270, 180.0f };

    private int currentDirection;

    private Transform trans;
    public PosTank posTank;

    /// <summary>
    /// End point of the linecast from the tank; a boundary collider between the tank and this
    /// object counts as a wall ahead.
    /// </summary>
    public GameObject checkWall;
    /// <summary>
    /// While true, Move does nothing; GetDir clears it once a new direction flag is set.
    /// </summary>
    private bool dontMove;

    private bool isSetSpeed;
    // movement paths per direction
    private List<GameObject> listUp;
    private List<GameObject> listDown;
    private List<GameObject> listLeft;
    private List<GameObject> listRight;
    public LayerMask layerBoudary;
    /// <summary>
    /// Position in the active direction's waypoint list, shared by all four lists; every direction
    /// change and every turn resets it to 0.
    /// </summary>
    private int index;
    private RaycastHit2D hit;

    /// <summary>
    /// Exclusive upper bound for grid row and column numbers when scanning down or right, so
    /// indices 0 to 24 are tried.
    /// </summary>
    private int maxIJ = 25;
    private float distanceUp;
    private float distanceLeft;
    private float distanceRight;
    private float distanceDown;
    private bool left;
    private bool right;
    private bool down;
    private bool up;
    private float valueCheck = 0.05f;

    // Use this for initialization
    void Start()
    {
        trans = GetComponent<Transform>();
        // Random.Range with float arguments can return either end, so the interval lies between
        // 1.5 and 2.5 inclusive.
        fireRate = Random.Range(1.5f, 2.5f);
        transform.rotation = Quaternion.Euler(0, 0, 180);
        // Must come after any Inspector value for speed is in place, because every later speed
        // restore copies this value.
        currentSpeed = speed;
        timeRotate = 0;
        // Only down, left or right can be chosen here, so no tank starts moving up.
        SetStartDir();
    }

    // Update is called once per frame
    void Update()
    {
        // Pause, win and game over freeze firing, movement and the turn timer together.
        if (GameContext.isPause || GameContext.IS_WIN || GameContext.IS_GAME_OVER) return;
        timeRotate += Time.deltaTime;
        // While the alarm bonus is active, the tank neither fires nor moves.
        if (!GameContext.BONUS_ALARM_ENEMY)
        {
            if (Time.time > nextFire)
            {
                if (!GameContext.BONUS_ALARM_ENEMY)
                {
                    // Scheduling from the current time means a delayed frame pushes later shots
                    // back instead of firing a burst to catch up.
                    nextFire = Time.time + fireRate;
                    Instantiate(bullet
                            , bulletPos.position,
                            bulletPos.rotation);
                }
            }
         
                Move();
              
        }


    }

    void FixedUpdate()
    {
    }

    /// <summary>
    /// Sets the shared alarm flag for 10 seconds; the flag is global, so every tank that checks it
    /// stops for that time.
    /// </summary>
    public IEnumerator AlarmEnemy()
    {
        GameContext.BONUS_ALARM_ENEMY = true;
        yield return new WaitForSeconds(10);
        GameContext.BONUS_ALARM_ENEMY = false;
        isSetSpeed = true;
    }

    /// <summary>
    /// Stopping by name before starting again restarts the 10 second window instead of running two
    /// timers; StopCoroutine with a string only stops coroutines started with that same string on
    /// this component.
    /// </summary>
    public void StopEnemy()
    {
        StopCoroutine("AlarmEnemy");
        StartCoroutine("AlarmEnemy");
    }

    /// <summary>
    /// Returns a random angle from rotZ that differs from fixR rounded to a whole number; for
    /// example fixR 89.7 rounds to 90, so only 0, 270 or 180 can come back, while a value not in
    /// the table is never rejected.
    /// </summary>
    private float  randomRotZ(float fixR)
    {
        float c = this.rotZ[Random.Range(0, rotZ.Length)];

        while (c == Mathf.Round(fixR))
        {
            c = this.rotZ[Random.Range(0, rotZ.Length)];
        }

        return c;
    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "sand")
        {
            // Halves relative to the base speed rather than the current speed, so touching sand
            // twice still gives half; with currentSpeed 2, speed becomes 1 until a coroutine
            // restores it.
            speed = currentSpeed / 2;
        }
        if (other.tag == "Bound2")
        {
            // Destroy takes effect at the end of the frame, so the counter and flag below are
            // still updated.
            Destroy(gameObject);
            GameContext.NUMBER_ENEMY_IS_DEAD++;
            Debug.Log("Number enemy dead: " + GameContext.NUMBER_ENEMY_IS_DEAD);
            // count the enemy as dead
            GameContext.ENEMY_IS_DEAD = true;
        }


    }

    /// <summary>
    /// Turns to the given angle and halts for 0.4 seconds; StopAllCoroutines then ends every
    /// coroutine on this component, including a running ChangeEuler or AlarmEnemy.
    /// </summary>
    public IEnumerator SetRotationEnemy(float rotZ)
    {
        if (!GameContext.BONUS_ALARM_ENEMY)
        {
            timeRotate = 0;
            speed = 0;
            transform.rotation = Quaternion.Euler(0, 0, rotZ);
            yield return new WaitForSeconds(0.4f);
            speed = currentSpeed;
            StopAllCoroutines();
        }
    }

    //move enmey

    private void MoveUp()
    {
        // A RaycastHit2D counts as true only when it hit a collider on layerBoudary, so a false
        // hit means the path to checkWall is clear.
        hit = Physics2D.Linecast(trans.position, checkWall.transform.position, layerBoudary);
        Debug.DrawLine(trans.position, checkWall.transform.position, Color.yellow);
        // The timeRotate check makes the tank turn after more than 3 seconds on one heading even
        // with no wall ahead.
        if (hit || timeRotate > 3)
        {
            if(hit.collider != null)
            {
                GameObject obj = hit.collider.gameObject;

                distanceUp = Vector3.Distance(trans.position, obj.transform.position);

                // Turns early only when the hit collider is more than 0.2 units away; the snap and
                // GetDir below run in either case, so after RotateEnemy the direction is picked a
                // second time starting from the one just chosen.
                if (distanceUp > 0.2f)
                {
                    RotateEnemy();
                }
            }          
            index = 0;
            dontMove = true;
            trans.position = new Vector3(RoundPos(trans.position.x)
                    , RoundPos(trans.position.y), 0);
            GetDir();
        }
        // On the first frame moving up, only rotate and reset; the list is left empty so the next
        // frame, with index 0, rebuilds it.
        if (this.currentDirection != DIRECTION_UP)
        {
            currentDirection = DIRECTION_UP; // switch direction to up
            StartCoroutine(ChangeEuler(0));
            index = 0;
            listUp = new List<GameObject>();
        }
        else
        {
            if (index == 0)
            {
                listUp = new List<GameObject>();
                // Walks from the tank's row toward row 0 in its column; with posI 5 it looks up
                // six names, rows 5 down to 0, so the nearest waypoint comes first.
                for (int i = posTank.posI; i >= 0; i--)
                {
                    string wall = "tuong " + i + " " + posTank.posJ;
                    GameObject objWall = GameObject.Find(wall);

                    // Cells with no matching object are skipped, so the list can have gaps and can
                    // be empty.
                    if (objWall && !listUp.Contains(objWall))
                    {
                        listUp.Add(objWall);
                    }
                }
            }

            // An empty list means there is nowhere to go this way, so a new direction is chosen at
            // once.
            if (listUp.Count == 0)
            {
                GetDir();
                return;
            }

            GameObject gameObj = listUp[index];
            Vector3 objPos = gameObj.transform.position;

            if (listUp != null) transform.position = Vector3.MoveTowards(transform.position, objPos, speed * Time.deltaTime);
            // MoveTowards returns the target exactly once it is within one step, so exact equality
            // is reached on arrival.
            if (trans.position.x == objPos.x)
            {
                if (trans.position.y == objPos.y)
                {
                    index++;

                    // Past the last waypoint the tank snaps to the 0.01 grid and picks a new
                    // direction.
                    if (index == listUp.Count)
                    {
                        index = 0;
                        dontMove = true;
                        trans.position = new Vector3(RoundPos(trans.position.x),
                      RoundPos(trans.position.y), 0);
                        GetDir();
                    }
                }
            }
        }

    }

    private void MoveDown()
    {
        // Unlike the other directions, moving down has no 3 second turn timeout; it turns only on
        // a wall hit or at the end of its list.
        hit = Physics2D.Linecast(trans.position, checkWall.transform.position, layerBoudary);

        if (hit)
        {
            if (hit.collider != null)
            {
                GameObject obj = hit.collider.gameObject;

                distanceDown = Vector3.Distance(trans.position, obj.transform.position);

                if (distanceDown > 0.2f)
                {
                    RotateEnemy();
                }
            }
            else
            {
                RotateEnemy();
            }
        }

        if (this.currentDirection != DIRECTION_DOWN)
        {
            currentDirection = DIRECTION_DOWN;
            StartCoroutine(ChangeEuler(180));
            index = 0;
            listDown = new List<GameObject>();
        }
        else
        {
            if (index == 0)
            {
                listDown = new List<GameObject>();
                // Scans from the tank's row toward row 24 in its column, nearest first.
                for (int i = posTank.posI; i < maxIJ; i++)
                {
                    string wall = "tuong " + i + " " + posTank.posJ;
                    GameObject objWall = GameObject.Find(wall);

                    if (objWall && !listDown.Contains(objWall))
                    {
                        listDown.Add(objWall);
                    }
                }
            }

            if (listDown.Count == 0)
            {
                GetDir();
                return;
            }
            GameObject gameObj = listDown[index];
            Vector3 objPos = gameObj.transform.position;

            if (listDown != null) transform.position = Vector3.MoveTowards(transform.position, objPos, speed * Time.deltaTime);
            if (trans.position.x == objPos.x)
            {
                if (trans.position.y == objPos.y)
                {
                    index++;

                    if (index == listDown.Count)
                    {
                        index = 0;
                        dontMove = true;

                        trans.position = new Vector3(RoundPos(trans.position.x),
                        RoundPos(trans.position.y), 0);
                        GetDir();
                    }
                }
            }
        }

    }

    private void MoveLeft()
    {
        hit = Physics2D.Linecast(trans.position, checkWall.transform.position, layerBoudary);
        Debug.DrawLine(trans.position, checkWall.transform.position, Color.yellow);
        if (hit || timeRotate > 3)
        {
            if (hit.collider != null)
            {
                GameObject obj = hit.collider.gameObject;

                distanceLeft = Vector3.Distance(trans.position, obj.transform.position);

                if (distanceLeft > 0.2f)
                {
                    RotateEnemy();
                }

            }
            else
            {
                RotateEnemy();
            }
        }
        if (this.currentDirection != DIRECTION_LEFT)
        {
            currentDirection = DIRECTION_LEFT;
            StartCoroutine(ChangeEuler(90));
            index = 0;
            listLeft = new List<GameObject>();
        }
        else
        {
            if (index == 0)
            {
                listLeft = new List<GameObject>();
                // Scans the tank's row from its column toward column 0, nearest first.
                for (int j = posTank.posJ; j >= 0; j--)
                {
                    string wall = "tuong " + posTank.posI + " " + j;
                    GameObject objWall = GameObject.Find(wall);

                    if (objWall && !listLeft.Contains(objWall))
                    {
                        listLeft.Add(objWall);
                    }
                }
            }

            if (listLeft.Count == 0)
            {
                GetDir();
                return;
            }

            GameObject gameObj = listLeft[index];
            Vector3 objPos = gameObj.transform.position;

            if (listLeft != null) transform.position = Vector3.MoveTowards(transform.position, objPos, speed * Time.deltaTime);
            if (trans.position.x == objPos.x)
            {
                if (trans.position.y == objPos.y)
                {
                    index++;

                    if (index == listLeft.Count)
                    {
                        index = 0;
                        dontMove = true;

                        trans.position = new Vector3(RoundPos(trans.position.x),
                       RoundPos(trans.position.y), 0);
                        GetDir();
                    }
                }
            }
        }

    }

    private void MoveRight()
    {
        hit = Physics2D.Linecast(trans.position, checkWall.transform.position, layerBoudary);
        Debug.DrawLine(trans.position, checkWall.transform.position, Color.yellow);
        if (hit || timeRotate > 3)
        {
            if (hit.collider != null)
            {
                GameObject obj = hit.collider.gameObject;

                distanceRight = Vector3.Distance(trans.position, obj.transform.position);

                if (distanceRight > 0.2f)
                {
                    RotateEnemy();
                }
            }
            else
            {
                RotateEnemy();
            }
        }
        if (this.currentDirection != DIRECTION_RIGHT)
        {
            currentDirection = DIRECTION_RIGHT;
            StartCoroutine(ChangeEuler(-90));
            index = 0;
            listRight = new List<GameObject>();
        }
        else
        {
            if (index == 0)
            {
                listRight = new List<GameObject>();
                // Scans the tank's row from its column toward column 24, nearest first.
                for (int j = posTank.posJ; j < maxIJ; j++)
                {
                    string wall = "tuong " + posTank.posI + " " + j;
                    GameObject objWall = GameObject.Find(wall);

                    if (objWall && !listRight.Contains(objWall))
                    {
                        listRight.Add(objWall);
                    }
                }
            }

            if (listRight.Count == 0)
            {
                GetDir();
                return;
            }
            GameObject gameObj = listRight[index];
            Vector3 objPos = gameObj.transform.position;

            if (listRight != null) trans.position = Vector3.MoveTowards(trans.position, objPos, speed * Time.deltaTime);
            if (trans.position.x == objPos.x)
            {
                if (trans.position.y == objPos.y)
                {
                    index++;

                    if (index == listRight.Count)
                    {
                        // Reaching the last waypoint leads through RotateEnemy, which does the
                        // same reset and snap as the inline code in the other directions.
                        RotateEnemy();
                    }
                }
            }
        }

    }

    /// <summary>
    /// Resets the waypoint index, halts movement, snaps the position to two decimals and picks a
    /// new direction; GetDir clears dontMove again once a direction flag is set.
    /// </summary>
    private void RotateEnemy()
    {
        index = 0;
        dontMove = true;

        trans.position = new Vector3(RoundPos(trans.position.x),
        RoundPos(trans.position.y), 0);
        GetDir();

    }

    private void Move()
    {
        // Checked in fixed order left, right, down, up; GetDir leaves only one flag set, so at
        // most one branch applies.
        if (left)
        {
            // move left
            if (!dontMove) MoveLeft();
        }
        else if (right)
        {
            if (!dontMove) MoveRight();
        }
        else if (down)
        {
            if (!dontMove) MoveDown();
        }
        else if (up)
        {
            if (!dontMove) MoveUp();
        }
    }

    private void SetStartDir()
    {
        // The integer overload excludes the upper bound, so a is 1, 2 or 3 with equal chance.
        int a = Random.Range(1, 4);

        if (a == 1)
        {
            down = true;
        }
        else if (a == 2)
        {
            left = true;
        }
        else if (a == 3)
        {
            right = true;
        }
    }

    /// <summary>
    /// Clears the current direction and picks one of the other three uniformly, so a turn never
    /// keeps the same heading; if no flag is set, nothing changes and dontMove keeps its value.
    /// </summary>
    private void GetDir()
    {
        if (down)
        {
            down = false;
            int a = Random.Range(1, 4);

            if (a == 1)
            {
                up = true;
                left = false;
                right = false;
            }
            else if (a == 2)
            {
                left = true;
                up = false;
                right = false;
            }
            else if (a == 3)
            {
                right = true;
                left = false;
                up = false;
            }
            dontMove = false;
        }
        else if (up)
        {
            up = false;
            int a = Random.Range(1, 4);
            if (a == 1)
            {
                down = true;
                left = false;
                right = false;
            }
            else if (a == 2)
            {
                left = true;
                down = false;
                right = false;
            }
            else if (a == 3)
            {
                right = true;

                left = false;
                down = false;
            }
            dontMove = false;
        }
        else if (right)
        {
            right = false;
            int a = Random.Range(1, 4);

            if (a == 1)
            {
                up = true;
                left = false;
                down = false;
            }
            else if (a == 2)
            {
                left = true;
                up = false;
                down = false;
            }
            else if (a == 3)
            {
                down = true;

                left = false;
                up = false;
            }
            dontMove = false;
        }
        else if (left)
        {
            left = false;
            int a = Random.Range(1, 4);
            if (a == 1)
            {
                up = true;
                right = false;
                down = false;
            }
            else if (a == 2)
            {
                right = true;
                up = false;
                down = false;
            }
            else if (a == 3)
            {
                down = true;

                right = false;
                up = false;
            }

            dontMove = false;
        }
    }

    /// <summary>
    /// Rotates to the given angle, snaps the position and holds speed at 0 for 0.6 seconds before
    /// restoring the base speed; during the alarm it does nothing, so the heading is not updated.
    /// </summary>
    private IEnumerator ChangeEuler(float angle)
    {
        if (!GameContext.BONUS_ALARM_ENEMY)
        {
            timeRotate = 0;
            speed = 0;
            transform.rotation = Quaternion.Euler(0, 0, angle);
            trans.position = new Vector3(RoundPos(trans.position.x)
                    , RoundPos(trans.position.y), 0);
            yield return new WaitForSeconds(0.6f);
            speed = currentSpeed;
        }
    }

    // round the position to 2 decimal places
    private float RoundPos(float pos)
    {
        // Math.Round on a double uses round-half-to-even by default; for example 3.14159 becomes
        // 3.14.
        return (float)System.Math.Round(pos, 2);
    }
}
