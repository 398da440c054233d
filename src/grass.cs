/*
 * Drives a tank-like object with the arrow keys inside the box spanned by the points in the Map
 * object's TestMoveInMatrix list. Start caches that box; each frame the tank turns to face a newly
 * pressed arrow and starts a 0.28-unit iTween step toward the held arrow.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
public class grass : MonoBehaviour {
	// Use this for initialization
    List<Vector3> lista ;
    float maxX;
    float minX;
    float maxY;
    float minY;
	void Start () {
        // An empty list makes the Max and Min calls below throw InvalidOperationException.
        lista = GameObject.Find("Map").GetComponent<TestMoveInMatrix>().list;
        maxX = lista.Max(d => d.x);
        minX = lista.Min(d => d.x);
        maxY = lista.Max(d => d.y);
        minY = lista.Min(d => d.y);
	}
	
	// Update is called once per frame
	void Update () {
        rotateTank();
        // The else-if chain allows one direction per frame, with priority right, left, up, down.
        if (Input.GetKey(KeyCode.RightArrow))
        {
            // The bound is checked before stepping, so the tank can pass it by up to one step,
            // e.g. x 6.6 with maxX 6.72 moves to 6.88.
            if (transform.position.x < maxX)
            {
                // A new tween starts each frame the key is held, and this direction uses a
                // 0.05-second time while the others use 0.2.
                iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(transform.position.x + 0.28f , transform.position.y), "time", 0.05f, "easetype", iTween.EaseType.linear));
            }
        }
        else if (Input.GetKey(KeyCode.LeftArrow))
        {
            if (transform.position.x > minX)
            {
                iTween.MoveTo(this.gameObject, new Vector3(transform.position.x - 0.28f, transform.position.y), 0.2f);
            }
            
        }
        else if (Input.GetKey(KeyCode.UpArrow))
        {
            if (transform.position.y < maxY)
            {
                iTween.MoveTo(this.gameObject,new Vector3(transform.position.x ,transform.position.y + 0.28f),0.2f );
            }
           
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            if (transform.position.y >  minY)
            {
                iTween.MoveTo(this.gameObject, new Vector3(transform.position.x, transform.position.y - 0.28f), 0.2f);
            }
            
        }
        
	}
    private void rotateTank()
    {
        // GetKeyDown is true only on the frame of the press, so the facing is set once per press.
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            transform.rotation = Quaternion.Euler(0, 0, 180);
        }
        else if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            transform.rotation = Quaternion.Euler(0, 0, 90);
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            transform.rotation = Quaternion.Euler(0, 0, -90);
        }
    }
}
