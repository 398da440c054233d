/*
 * Moves this object along its local up axis at 0.8 units per second and destroys it after two
 * seconds of real time.
 */
using UnityEngine;

public class Bullet : MonoBehaviour 
{

	float startTime;

	void Start () 
	{
		startTime = Time.realtimeSinceStartup;
	}


	void Update () 
	{
		if((Time.realtimeSinceStartup - startTime) < 2)
		{
			transform.Translate(new Vector3(0,1,0)*0.8f*Time.deltaTime);
		}
		else
		{
			Destroy(this.gameObject);
		}
	}
}
