/*
 * Makes map tiles react to bullets by the tile's own tag: brick tiles break on any player or enemy
 * bullet, stone tiles only on BulletPlayerExtra. Both the collision and the trigger callback apply
 * these rules, and only the trigger path plays the buzz sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DestroyByBullet : MonoBehaviour
{
	public GameObject explore;
    private GameObject map;
	private IList<GameObject> listBrick;

	public AudioClip buzz;

	// Use this for initialization
	void Start()
	{
		listBrick = new List<GameObject>();
	}

	// Update is called once per frame
	void Update()
	{

	}


	/// <summary>
	/// The collision path covers only the brick and stone tags, not brick2 or stone2, and plays no
	/// sound.
	/// </summary>
	void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.tag == "BulletPlayerExtra"
            || coll.gameObject.tag == "BulletPlayer"
            || coll.gameObject.tag == "BulletEnemy")
		{
            if (gameObject.tag == "brick")
            {
                Destroy(gameObject);
            }
        }

		if ((coll.gameObject.tag == "BulletPlayerExtra"))
        {
			if( gameObject.tag == "stone")
			{
                Destroy(gameObject);
            }
        }
	}

    void OnTriggerEnter2D(Collider2D other)
	{
		// brick and brick2 behave the same, as do stone and stone2.
		switch(gameObject.tag)
		{
		case "brick":
			if (other.gameObject.tag == "BulletPlayer" || other.gameObject.tag == "BulletEnemy" || other.gameObject.tag == "BulletPlayerExtra")
			{
				SoundManager.PlaySound(buzz);
				Destroy(gameObject);
			}
			break;

		case "brick2":
			if (other.gameObject.tag == "BulletPlayer" || other.gameObject.tag == "BulletEnemy" || other.gameObject.tag == "BulletPlayerExtra")
			{
				SoundManager.PlaySound(buzz);
				Destroy(gameObject);
			}
			break;

		case "stone":
			if (other.tag == "BulletPlayerExtra")
			{
                    // Destroy takes effect at the end of the frame, so the sound call after it
                    // still runs.
                    Destroy(gameObject);
					SoundManager.PlaySound(buzz);
            }
            else
            if(other.gameObject.tag == "BulletPlayer" || other.gameObject.tag == "BulletEnemy")
            {
                     // Ordinary bullets only make a sound on stone; the tile stays.
                     SoundManager.PlaySound(buzz);
            }
			break;

		case "stone2":
			if (other.tag == "BulletPlayerExtra")
			{
                    Destroy(gameObject);
					SoundManager.PlaySound(buzz);
             }
            else
			if (other.gameObject.tag == "BulletPlayer" || other.gameObject.tag == "BulletEnemy")
            {
					SoundManager.PlaySound(buzz);
            }
			break;

		default:
			break;
		}
	}
}
