/*
 * Handles hits and death for one enemy tank, from a component on a child of the tank object. Start
 * caches the parent tank, its Animator and the enemy list from InitEnemy on the Handle object, so
 * it must run before any trigger arrives. Each player bullet takes one point of healthEnemy. The
 * parent's name then picks which animator parameter shows the damage stage and which GameContext
 * kill counter grows. At zero health EnemyDie lowers totalEnemy, removes the tank from the list,
 * spawns an explosion and a score popup, destroys the parent and adds its score to CURRENT_SCORE.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BaseClass : MonoBehaviour
{
    /// <summary>
    /// Animator on the parent tank, not on this object; the damage stages are set on it.
    /// </summary>
    private Animator anim;
    public int healthEnemy;
    public GameObject explosion;
    /// <summary>
    /// Filled in Start from InitEnemy; entries equal to the parent are removed when this tank dies
    /// or reaches Bound2.
    /// </summary>
    public IList<GameObject> listEnemyAlive;
    /// <summary>
    /// Points this tank is worth, added to GameContext.CURRENT_SCORE and shown on the popup.
    /// </summary>
    public int score;
    private GameObject parent;
    public TextMesh textScore;
    public AudioClip soundExplosion;
    /// <summary>
    /// Set once by EnemyDie and never cleared, since the parent is destroyed in that same call.
    /// </summary>
    private bool isDead;

    // Use this for initialization
    void Start()
    {
        // Throws if this object has no parent; every later step acts on the parent, not on this
        // child.
        parent = transform.parent.gameObject;
        anim = parent.GetComponent<Animator>();
        // GameObject.Find returns null when no object named Handle exists, and the GetComponent
        // call then throws.
        listEnemyAlive = GameObject.Find("Handle").GetComponent<InitEnemy>().listEnemyAlive;
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // This removal goes around EnemyDie. It counts and scores the tank and takes it off
        // totalEnemy and listEnemyAlive, but shows no explosion.
        if (other.tag == "Bound2")
        {
            // Unity destroys at the end of the frame, so parent is still a valid value for the
            // Remove call below.
            Destroy(parent);
            listEnemyAlive.Remove(parent);
            // The guard keeps totalEnemy from going below zero; ControlGame treats exactly zero as
            // the win condition.
            if (GameContext.totalEnemy > 0)
            {
                GameContext.totalEnemy--;
            }

            GameContext.NUMBER_ENEMY_IS_DEAD++;
            Debug.Log("Number enemy dead: " + GameContext.NUMBER_ENEMY_IS_DEAD);

            // Raised here and in EnemyDie; nothing in this class clears it.
            GameContext.ENEMY_IS_DEAD = true;
            AddScore(score);
        }

        // isDead ignores further hits on a tank that died this frame, before Destroy takes effect.
        if ((other.tag == "BulletPlayer" || other.tag == "BulletPlayerExtra") && !isDead)
        {
            // Each bullet counts as one point of damage, so the branches below compare against the
            // health left after this hit.
            minusHelth(1);
            // The name must match exactly. Any other name lands on default, so the tank still
            // loses health but shows no stage and never dies here.
            switch (parent.name)
            {
                case "Enemy1_red":
                    // Worked case: if this tank starts at 4 health, the first hit leaves 3, which
                    // raises IS_BONUS and sets stage 1. Hits two and three set stages 2 and 3, and
                    // the fourth leaves 0 and kills it.
                    if (healthEnemy == 3)
                    {
                        GameContext.IS_BONUS = true;
                        anim.SetInteger("stateEnemy1Red", 1);
                    }
                    else if (healthEnemy == 2)
                    {
                        anim.SetInteger("stateEnemy1Red", 2);
                    }
                    else if (healthEnemy == 1)
                    {
                        anim.SetInteger("stateEnemy1Red", 3);
                    }
                    else if (healthEnemy == 0)
                    {
                        EnemyDie();
                        GameContext.NUMBER_ENEMY_1++;
                    }
                    break;

                // Yellow tanks never raise the bonus; if one starts at 3 health, the hits show
                // stages 1 and 2 before it dies on the third.
                case "Enemy1_yellow":
                    if (healthEnemy == 2)
                    {
                        anim.SetInteger("stateEnemy1Yellow", 1);
                    }
                    else if (healthEnemy == 1)
                    {
                        anim.SetInteger("stateEnemy1Yellow", 2);
                    }
                    else if (healthEnemy == 0)
                    {
                        EnemyDie();
                        GameContext.NUMBER_ENEMY_1++;
                    }
                    break;

                // Blue shows a single damage stage at 1 health left, then dies at 0.
                case "Enemy1_blue":
                    if (healthEnemy == 1)
                    {
                        anim.SetInteger("stateEnemy1Blue", 1);
                    }
                    else if (healthEnemy == 0)
                    {
                        EnemyDie();
                        GameContext.NUMBER_ENEMY_1++;
                    }
                    break;

                // White has no damage stage; any hit that leaves 0 health kills it.
                case "Enemy1_white":
                    if (healthEnemy == 0)
                    {
                        EnemyDie();
                        GameContext.NUMBER_ENEMY_1++;
                    }
                    break;

                // The Enemy2, Enemy3 and Enemy4 groups repeat the Enemy1 pattern with their own
                // parameter names and kill counters.
                case "Enemy2_red":
                    if (healthEnemy == 3)
                    {
                        GameContext.IS_BONUS = true;
                        anim.SetInteger("stateEnemy2Red", 1);
                    }
                    else if (healthEnemy == 2)
                    {
                        anim.SetInteger("stateEnemy2Red", 2);
                    }
                    else if (healthEnemy == 1)
                    {
                        anim.SetInteger("stateEnemy2Red", 3);
                    }
                    else if (healthEnemy == 0)
                    {
                        EnemyDie();
                        GameContext.NUMBER_ENEMY_2++;
                    }
                    break;

                case "Enemy2_yellow":
                    if (healthEnemy == 2)
                    {
                        anim.SetInteger("stateEnemy2Yellow", 1);
                    }
                    else if (healthEnemy == 1)
                    {
                        anim.SetInteger("stateEnemy2Yellow", 2);
                    }
                    else if (healthEnemy == 0)
                    {
                        EnemyDie();
                        GameContext.NUMBER_ENEMY_2++;
                    }
                    break;

                case "Enemy2_blue":
                    if (healthEnemy == 1)
                    {
                        anim.SetInteger("stateEnemy2Blue", 1);
                    }
                    else if (healthEnemy == 0)
                    {
                        EnemyDie();
                        GameContext.NUMBER_ENEMY_2++;
                    }
                    break;

                case "Enemy2_white":
                    if (healthEnemy == 0)
                    {
                        EnemyDie();
                        GameContext.NUMBER_ENEMY_2++;
                    }
                    break;

                case "Enemy3_red":
                    if (healthEnemy == 3)
                    {
                        GameContext.IS_BONUS = true;
                        anim.SetInteger("stateEnemy3Red", 1);
                    }
                    else if (healthEnemy == 2)
                    {
                        anim.SetInteger("stateEnemy3Red", 2);
                    }
                    else if (healthEnemy == 1)
                    {
                        anim.SetInteger("stateEnemy3Red", 3);
                    }
                    else if (healthEnemy == 0)
                    {
                        EnemyDie();
                        GameContext.NUMBER_ENEMY_3++;
                    }
                    break;

                case "Enemy3_yellow":
                    if (healthEnemy == 2)
                    {
                        anim.SetInteger("stateEnemy3Yellow", 1);
                    }
                    else if (healthEnemy == 1)
                    {
                        anim.SetInteger("stateEnemy3Yellow", 2);
                    }
                    else if (healthEnemy == 0)
                    {
                        EnemyDie();
                        GameContext.NUMBER_ENEMY_3++;
                    }
                    break;

                case "Enemy3_blue":
                    if (healthEnemy == 1)
                    {
                        anim.SetInteger("stateEnemy3blue", 1);
                    }
                    else if (healthEnemy == 0)
                    {
                        EnemyDie();
                        GameContext.NUMBER_ENEMY_3++;
                    }
                    break;

                case "Enemy3_white":
                    if (healthEnemy == 0)
                    {
                        EnemyDie();
                        GameContext.NUMBER_ENEMY_3++;
                    }
                    break;

                case "Enemy4_red":
                    if (healthEnemy == 3)
                    {
                        GameContext.IS_BONUS = true;
                        anim.SetInteger("stateEnemy4Red", 1);
                    }
                    else if (healthEnemy == 2)
                    {
                        anim.SetInteger("stateEnemy4Red", 2);
                    }
                    else if (healthEnemy == 1)
                    {
                        anim.SetInteger("stateEnemy4Red", 3);
                    }
                    else if (healthEnemy == 0)
                    {
                        EnemyDie();
                        GameContext.NUMBER_ENEMY_4++;
                    }
                    break;

                case "Enemy4_yellow":
                    if (healthEnemy == 2)
                    {
                        anim.SetInteger("stateEnemy4Yellow", 1);
                    }
                    else if (healthEnemy == 1)
                    {
                        anim.SetInteger("stateEnemy4Yellow", 2);
                    }
                    else if (healthEnemy == 0)
                    {
                        EnemyDie();
                        GameContext.NUMBER_ENEMY_4++;
                    }
                    break;

                case "Enemy4_blue":
                    if (healthEnemy == 1)
                    {
                        anim.SetInteger("stateEnemy4blue", 1);
                    }
                    else if (healthEnemy == 0)
                    {
                        EnemyDie();
                        GameContext.NUMBER_ENEMY_4++;
                    }
                    break;

                case "Enemy4_white":
                    if (healthEnemy == 0)
                    {
                        EnemyDie();
                        GameContext.NUMBER_ENEMY_4++;
                    }
                    break;

                default:
                    break;
            }

        }
    }

    /// <summary>
    /// Runs the full kill: counters, list removal, effects, destroy and score. Only the totalEnemy
    /// step is guarded; the steps after the isDead block run on every call.
    /// </summary>
    private void EnemyDie()
    {
        // isDead keeps totalEnemy from dropping twice; OnTriggerEnter2D also reads it.
        if (!isDead)
        {
            if (GameContext.totalEnemy > 0)
            {
                GameContext.totalEnemy--;
            }
            print("total enemy " + GameContext.totalEnemy);
            isDead = true;
        }

        // Scans by index and removes each entry that equals the parent tank.
        for (int i = 0; i < listEnemyAlive.Count; i++)
        {
            if (listEnemyAlive.ElementAt(i).Equals(parent))
            {
                listEnemyAlive.RemoveAt(i);
            }
        }

        // The explosion spawns at this child's position and rotation, then Singleton places it on
        // the TextMesh sorting layer with order 10.
        GameObject item = Instantiate(explosion, transform.position, transform.rotation) as GameObject;
        SoundManager.PlaySound(soundExplosion);
        Singleton.Instance().SortLayerParticles(item, "TextMesh", 10);

        // The popup is a copy of the textScore template at this position with no rotation, showing
        // this tank's score value.
        TextMesh popup = Instantiate(textScore, transform.position, Quaternion.identity) as TextMesh;
        popup.text = "" + score;

        // Destroy is deferred to the end of the frame, so the counter and score steps below still
        // run.
        Destroy(parent);
        GameContext.ENEMY_IS_DEAD = true;

        // This count grows on both the Bound2 path and the kill path; ControlGame instead watches
        // totalEnemy.
        GameContext.NUMBER_ENEMY_IS_DEAD++;
        Debug.Log("Number enemy dead: " + GameContext.NUMBER_ENEMY_IS_DEAD);

        AddScore(score);
    }

    /// <summary>
    /// Subtracts only while health is positive, so hits at 0 leave it at 0. An amount larger than
    /// the health left drives it negative, e.g. 1 minus 2 gives -1, and then no zero branch in
    /// OnTriggerEnter2D matches.
    /// </summary>
    public void minusHelth(int helth)
    {
        if (healthEnemy > 0)
        {
            healthEnemy = healthEnemy - helth;

        }
    }

    /// <summary>
    /// Adds to the shared running score; ControlGame saves that total with the level result and
    /// sets it to 0 on game over.
    /// </summary>
    public void AddScore(int number)
    {
        GameContext.CURRENT_SCORE = GameContext.CURRENT_SCORE + number;
    }

    /// <summary>
    /// Writes the shared score into the TextMesh passed in, not into the textScore field, which is
    /// the popup template.
    /// </summary>
    public void UpdateScore(TextMesh textScore)
    {
        textScore.text = "Score: " + GameContext.CURRENT_SCORE;
    }

}
