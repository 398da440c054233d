/*
 * Shows a banner that slides down from the top edge, holds, then slides back up and removes this
 * component once showTime has passed. SetParameters sets the duration and text, and Update
 * advances the clock that OnGUI reads.
 */
using UnityEngine;

public class BFNotification : MonoBehaviour {

	private Texture2D tNotification;
	private float notiW, notiH;
	private float time;
	private float showTime = 2f;
	private string text;
	private Font font;
	private const float FLOAT_TIME = 0.5f;

	public BFNotification()
	{}

	void Start ()
	{
		time = 0f;
		float min = Mathf.Min(Screen.width, Screen.height);
		tNotification = (Texture2D)Resources.Load("RenbeDor/Sprites/InputName/box_name", typeof(Texture2D));
		notiW = min*2/3;
		notiH = notiW * tNotification.height / tNotification.width;
		
		font = (Font)Resources.Load("RenbeDor/Fonts/TAHOMABD", typeof(Font));
	}

	void OnGUI()
	{
		float height = -notiH;
		// The banner slides in over the first FLOAT_TIME seconds. With notiH 100 and time 0.25,
		// height is 100*0.25/0.5-100 = -50, so it is half visible. The last FLOAT_TIME seconds
		// mirror this.
		if (time < FLOAT_TIME)
			height = notiH*time/FLOAT_TIME-notiH;
		else
		if (time < showTime-FLOAT_TIME)
			height = 0f;
		else
		if (time < showTime)
			height = notiH*(showTime-time)/FLOAT_TIME - notiH;
		else
			Destroy(this);

		Rect rect = new Rect((Screen.width-notiW)/2, height, notiW, notiH);
		GUI.DrawTexture(rect, tNotification);

		GUIStyle style = new GUIStyle(GUI.skin.label);
		style.wordWrap = true;
		style.alignment = TextAnchor.MiddleCenter;
		style.font = font;
		style.fontSize = (int)(18f*notiW/320f);
		GUI.Label(rect, text, style);
	}

	void Update ()
	{
		time += Time.deltaTime;
	}

	public void SetParameters(float time, string text)
	{
		showTime = time;
		this.text = text;
	}

}
