/*
 * Moves a piece in 0.56-unit grid steps with the arrow keys, refusing a step onto any object
 * tagged "blue". Each step is an iTween animation, and a flag stays cleared until iTween calls
 * FinishMove, so only one step runs at a time.
 */
using UnityEngine;

public class Yellow : MonoBehaviour {
    /// <summary>
    /// Cleared when a step starts and set again by FinishMove, so holding a key gives one step
    /// every 0.2 seconds instead of one per frame.
    /// </summary>
    private bool isEnableMove = true;
	// Use this for initialization
	void Start () {
        isEnableMove = true;
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKey(KeyCode.RightArrow))
        {
            // Bounds are checked before stepping, so x stays between 0.56 and 6.72 and y between
            // -6.72 and -0.56 when starting on grid points.
            if (transform.position.x < 6.72f)
            {
                if (isMove(new Vector3(transform.position.x + 0.56f , transform.position.y)) && isEnableMove)
                {
                    iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(transform.position.x + 0.56f, transform.position.y), "time", 0.2f, "oncomplete", "FinishMove", "easetype", iTween.EaseType.linear));
                    // Clearing the flag here also blocks later key checks in the same frame, so
                    // pressing two arrows moves in only one direction.
                    isEnableMove = false;
                }
            }
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            if (transform.position.x > 0.56f)
            {
                if (isMove(new Vector3(transform.position.x - 0.56f, transform.position.y)) && isEnableMove)
                {
                    iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(transform.position.x - 0.56f, transform.position.y), "time", 0.2f, "oncomplete", "FinishMove", "easetype", iTween.EaseType.linear));
                    isEnableMove = false;
                }
            }
            
        }
        if (Input.GetKey(KeyCode.UpArrow))
        {
            if (transform.position.y < -0.56f)
            {
                if (isMove(new Vector3(transform.position.x, transform.position.y + 0.56f)) && isEnableMove)
                {
                    iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(transform.position.x, transform.position.y + 0.56f), "time", 0.2f, "oncomplete", "FinishMove", "easetype", iTween.EaseType.linear));
                    isEnableMove = false;
                }
            }
            
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            if (transform.position.y > -6.72f )
            {
                if (isMove(new Vector3(transform.position.x, transform.position.y - 0.56f)) && isEnableMove)
                {
                    iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(transform.position.x, transform.position.y - 0.56f), "time", 0.2f, "oncomplete", "FinishMove", "easetype", iTween.EaseType.linear));
                    isEnableMove = false;
                }
            }
            
        }
	}
    private bool isMove(Vector3 pos)
    {
        // Unity's Vector3 == allows a tiny tolerance, but a blocker off the 0.56 grid by more than
        // that does not stop the move.
        foreach (GameObject item in GameObject.FindGameObjectsWithTag("blue"))
        {
            if (item.transform.position == pos)
            {
                return false;
            }
        }

        return true;   
    }
    /// <summary>
    /// Named as the "oncomplete" callback in each MoveTo hash.
    /// </summary>
    void FinishMove() {
        isEnableMove = true;
    }
}
