/*
 * Shows a modal panel for sharing a screenshot of the game with a typed message. Start lays out
 * every rectangle from the screen size, loads the textures and starts MakeScreenshot. OnGUI draws
 * nothing until that coroutine stores tScreenShot. The share button passes the text and screenshot
 * to RenbeDor.RenbeDorFB.Instance.ShareScreenShot and then removes the panel. Escape and the close
 * button only remove it.
 */
using UnityEngine;
using System.Collections;

public class FBScript : MonoBehaviour {

	private Texture2D tFade;
	private Font font;

	private string contentText = string.Empty;
	private Rect rectScreenShot;
	private Texture2D tScreenShot;

	private Rect rectBg;
	private Texture2D tBg;

	private Rect rectBgScreenShot;
	private Texture2D tBgScreenShot;

	private Rect rectTextBox;
	private Rect rectBtShare;
	private Texture2D tBtShare;

	private Texture2D tClose;
	private Rect rectClose;

	/// <summary>
	/// This placeholder is drawn in the text box while the box is empty. OnGUI replaces it with a
	/// prompt after a share attempt with no text, and the prompt stays.
	/// </summary>
	private string NULL_TEXT = "Type your message here...";
	private float screenW;
	private float screenH;

	private bool showBt = true;
	void Start ()
	{
		screenW = Screen.width;
		screenH = Screen.height;
		
		tFade = (Texture2D)Resources.Load("RenbeDor/Sprites/Common/fade", typeof(Texture2D));
		font = (Font)Resources.Load("RenbeDor/Fonts/TAHOMABD", typeof(Font));

		float dx = screenW/30;
		float dy = screenH/30;
		// The background frame extends screenW/30 and screenH/30 beyond the central two-thirds
		// area on each side. At 960x640 that gives x 128 and width 704.
		rectBg = new Rect(screenW/6-dx, screenH/9-dy, screenW*2/3+2*dx, screenH*7/9+2*dy);
		tBg = (Texture2D)Resources.Load("RenbeDor/Sprites/Facebook/bg_help", typeof(Texture2D));

		float minS = Mathf.Min(rectBg.width, rectBg.height)/10;
		// The close button is one tenth of the frame's smaller side and hangs a third of its size
		// past the frame's top-right corner.
		rectClose = new Rect(rectBg.x+rectBg.width-minS*2/3, rectBg.y-minS/3, minS, minS);

		rectTextBox = new Rect(screenW/6, rectBg.y+rectBg.height/50, screenW*2/3-screenW/8, rectBg.height/8);

		rectBgScreenShot = new Rect(screenW/6-2, screenH*2/9-2, screenW*2/3+4, screenH*2/3+4);

		tBtShare = (Texture2D)Resources.Load("RenbeDor/Sprites/Facebook/send", typeof(Texture2D));

		tBgScreenShot = (Texture2D)Resources.Load("RenbeDor/Sprites/Facebook/bg_small_help", typeof(Texture2D));
		rectScreenShot = new Rect(screenW/6, screenH*2/9, screenW*2/3, screenH*2/3);

		tClose = (Texture2D)Resources.Load("RenbeDor/Sprites/Topup/button_exit", typeof(Texture2D));

		rectBtShare = new Rect(rectTextBox.x + rectTextBox.width + rectTextBox.width/40, rectTextBox.y, rectBg.width-rectTextBox.width-rectClose.width*2/3-dx, rectTextBox.height);
		tbBg = (Texture2D)Resources.Load("RenbeDor/Sprites/Facebook/texbox", typeof(Texture2D));

		StartCoroutine(MakeScreenshot());
	}

	void Update ()
	{
		if (Input.GetKey(KeyCode.Escape))
			DestroySelf();
		
	}

	void OnGUI()
	{
		// Waiting for the screenshot also keeps the panel out of the captured frame.
		if (tScreenShot == null)
			return;
		
		GUIStyle txtStyle = new GUIStyle(GUI.skin.textField);
		txtStyle.font = font;
		txtStyle.fontSize = (int) (16f * rectBg.height / 480f);

		GUIStyle btStyle = new GUIStyle(GUI.skin.button);
		btStyle.normal.background = null;
		btStyle.hover.background = null;
		btStyle.font = font;

		// Unity draws lower depth values on top, so the ad panel (depth 1) and the popup panel
		// (depth 2) appear above this one.
		GUI.depth = 4;

		GUI.DrawTexture(new Rect(0, 0, screenW, screenH), tFade);
		GUI.DrawTexture(rectBg, tBg);

		GUI.DrawTexture(rectClose, tClose);

		if (GUI.Button(rectClose, string.Empty, btStyle))
		{
			DestroySelf();
		}

		GUIStyle noTextStyle = new GUIStyle(GUI.skin.button);
		noTextStyle.normal.background = null;
		noTextStyle.hover.background = null;
		noTextStyle.font = font;
		noTextStyle.alignment = TextAnchor.MiddleLeft;

		GUIStyle lbStyle = new GUIStyle(GUI.skin.label);
		lbStyle.wordWrap = true;
		lbStyle.alignment = TextAnchor.MiddleCenter;
		lbStyle.font = font;
		lbStyle.fontSize = (int) (12f * rectBg.width / 320f);
		lbStyle.alignment = TextAnchor.MiddleLeft;
		if (contentText.Length <= 0)
		{
			GUI.SetNextControlName("label");
			GUI.Label(rectTextBox, NULL_TEXT, lbStyle);
		}

		GUI.SetNextControlName("text");
		// The text field is drawn over the placeholder label in the same rect and accepts up to
		// 1000 characters.
		contentText = GUI.TextField(rectTextBox, contentText, 1000, txtStyle);

		DrawTexture(rectBtShare, tBtShare);
		if (GUI.Button(rectBtShare, string.Empty, btStyle))
		{
			if (contentText.Length <= 0)
			{
				GUI.SetNextControlName("label");
				NULL_TEXT = "Please type something...";
			}
			else
			{
				RenbeDor.RenbeDorFB.Instance.ShareScreenShot(contentText, tScreenShot);
				DestroySelf();
			}
		}

		GUI.DrawTexture(rectBgScreenShot, tBgScreenShot);
		GUI.DrawTexture(rectScreenShot, tScreenShot);

		GUIStyle btStyle1 = new GUIStyle(GUI.skin.button);
		btStyle1.normal.background = null;
		btStyle1.hover.background = null;
		btStyle1.active.background = null;
		// This full-screen button is drawn last with no backgrounds. It takes any click the
		// controls above did not, and does nothing with it.
		if (GUI.Button(new Rect(0, 0, screenW, screenH), string.Empty, btStyle1))
		{
		}
	}

	/// <summary>
	/// Draws the texture as large as fits in rect at its own aspect ratio, centred. For example, a
	/// 200x100 texture in a 100x40 rect becomes 80x40 at x+10.
	/// </summary>
	private void DrawTexture(Rect rect, Texture2D texture)
	{
		float width = rect.height * (texture.width/(float)texture.height);
		float height;
		if (width > rect.width)
		{
			width = rect.width;
			height = width* (texture.height/(float)texture.width);
		}
		else
		{
			height = rect.height;
			width = height* (texture.width/(float)texture.height);
		}
		GUI.DrawTexture(new Rect(rect.x+(rect.width-width)/2, rect.y+(rect.height-height)/2, width, height), texture);
	}

	public IEnumerator MakeScreenshot()
	{
		// Waits until the frame is fully rendered so ReadPixels reads a complete image.
		yield return new WaitForEndOfFrame();
		
		Screen.fullScreen = true;
		
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		
		tScreenShot = tex;
		
    }

	private void DestroySelf()
	{
		// This destroys the FBScript on RenbeDorMain.Instance's GameObject, not necessarily this
		// instance.
		Destroy(RenbeDorMain.Instance.gameObject.GetComponent<FBScript>());
	}

	private Texture2D tbBg;
}
