using UnityEngine;

public class ViScale : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		Vector3 _localScale = gameObject.transform.localScale;
		// Only the x scale takes the ratio. It is 0 if RenbeDorMain.Start has not yet run.
		gameObject.transform.localScale = new Vector3(RenbeDorMain.ratio, _localScale.y, _localScale.z);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
