/*
 * Replaces each touched object with a new enemy. A touch start that picks an object destroys it
 * and spawns the enemy prefab near the top edge of the screen.
 */
using UnityEngine;


public class Monster : MonoBehaviour {


	public GameObject enemy;
	void OnEnable()
	{
		EasyTouch.On_TouchStart += On_TouchStart;
	}

	void OnDisable()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
	}
		

	void On_TouchStart(Gesture gesture)
	{
		if(gesture.pickObject!=null)
		{
			Destroy(gesture.pickObject);
			CreateMonster();
		}
	}

	void CreateMonster()
	{
		if(enemy!=null)
		{
			// Integer Random.Range excludes Screen.width. The depth is twice the near clip
			// distance so the spawn lies in front of the camera.
			Instantiate(enemy,
                                        Camera.main.ScreenToWorldPoint(
                                            new Vector3(Random.Range(0, Screen.width), 
                                            Screen.height, Camera.main.nearClipPlane*2)),
                                         Quaternion.identity);
		}
	}




}
