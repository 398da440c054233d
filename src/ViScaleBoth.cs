using UnityEngine;

public class ViScaleBoth : MonoBehaviour
{
	public int keepBottom = 0;
	// Use this for initialization
	void Start ()
	{
		gameObject.transform.localScale = new Vector3(RenbeDorMain.ratio, RenbeDorMain.ratio, RenbeDorMain.ratio);
		// With keepBottom set to 1, position becomes (0, 480·(1−ratio), 0). A ratio of 0.84 gives
		// y of about 77, and x and z are reset to 0.
		if (1 == keepBottom)
			gameObject.transform.localPosition = new Vector3(0, 480f * (1-RenbeDorMain.ratio), 0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
