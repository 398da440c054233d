/*
 * Shows a modal message box with a title and text. When url_download has at least three characters
 * it also shows an OK button, which opens that URL, and a Cancel button. Start lays out the
 * rectangles from the screen size. SetParams supplies the content and has to run before the first
 * OnGUI, which reads url_download.Length. Escape, the close button, OK and Cancel all remove the
 * panel.
 */
using UnityEngine;

public class PanelPopupMessage : MonoBehaviour {

	private string title;
	private string message;
	private string url_download;
	private Texture2D tFade;
	private Texture2D tBg;
	private Texture2D tClose;

	private float screenH, screenW;
	private float bgW, bgH;
	private float tCloseSize;
	private Font font;

	private Rect rectBuyCoin;
	private Rect rectBg, rectClose;
	private Rect rectTitle, rectBgInside;
	private Texture2D tBgInside;

	private Rect rectContent;

	private Rect rectBtCancel; 
	private Rect rectBtOK;
	private Texture2D tBtCancel;
	private Texture2D tBtOK;

	public PanelPopupMessage()
	{}

	void Start ()
	{
		screenH = Screen.height;
		screenW = Screen.width;
		tFade = (Texture2D)Resources.Load("RenbeDor/Sprites/Common/fade", typeof(Texture2D));
		tBg = (Texture2D)Resources.Load("RenbeDor/Sprites/Topup/bg", typeof(Texture2D));
		tClose = (Texture2D)Resources.Load("RenbeDor/Sprites/Topup/button_exit", typeof(Texture2D));

		// Landscape screens get a box 70% wide and 60% high, portrait screens 90% and 40%. At
		// 800x480 that is 560x288, placed at 120,96.
		if (screenW > screenH)
		{
			bgW = screenW*0.7f;
			bgH = screenH*0.6f;
		}
		else
		{
			bgW = screenW*0.9f;
			bgH = screenH*0.4f;
		}

		tCloseSize = Mathf.Min(screenW, screenH)*0.07f;
		rectBg = new Rect((screenW-bgW)/2, (screenH-bgH)/2, bgW, bgH);
		// The close button hangs a third of its size outside the box's top-right corner.
		rectClose = new Rect( (screenW-bgW)/2+bgW-tCloseSize*2/3, (screenH-bgH)/2-tCloseSize/3, tCloseSize, tCloseSize);

		font = (Font)Resources.Load("RenbeDor/Fonts/TAHOMABD", typeof(Font));

		rectTitle = new Rect((screenW-bgW)/2, (screenH-bgH)/2, bgW, bgH/9);
		// The inner panel is inset a twentieth of the box width on each side, starts an eighth of
		// the way down and is 65% of the box height.
		rectBgInside = new Rect(rectBg.x+rectBg.width/20, rectBg.y+rectBg.height/8, rectBg.width-rectBg.width/10, rectBg.height*0.65f);
		tBgInside = (Texture2D)Resources.Load("RenbeDor/Sprites/Topup/bg_inside", typeof(Texture2D));

		// OK starts 1/11 of the box width in and is 4/11 wide. Cancel follows after another 1/11,
		// leaving 1/11 on the right so the pair is centred.
		rectBtOK = new Rect(rectBg.x+rectBg.width/11, rectBgInside.y+rectBgInside.height+rectBgInside.height/30, rectBg.width*4/11, rectBgInside.height/4);
		rectBtCancel = new Rect(rectBtOK.x+rectBtOK.width+rectBg.width/11, rectBtOK.y, rectBtOK.width, rectBtOK.height);
		tBtOK = (Texture2D)Resources.Load("RenbeDor/Sprites/PopupMessage/ok", typeof(Texture2D));
		tBtCancel = (Texture2D)Resources.Load("RenbeDor/Sprites/PopupMessage/cancel", typeof(Texture2D));

		rectContent = new Rect(rectBgInside.x+rectBgInside.width/30, rectBgInside.y+rectBgInside.height/30, rectBgInside.width*14/15, rectBgInside.height*14/15);
	}

	void Update()
	{
		if (Input.GetKey(KeyCode.Escape))
			DestroySelf();
	}

	void OnGUI()
	{
		// This panel is drawn in front of depth-4 panels and behind the depth-1 ad panel.
		GUI.depth = 2;

		GUI.DrawTexture(new Rect(0, 0, screenW, screenH), tFade);

		GUI.DrawTexture(rectBg, tBg);
		GUI.DrawTexture(rectClose, tClose);

		GUIStyle btCloseStyle = new GUIStyle(GUI.skin.button);
		btCloseStyle.normal.background = null;
		btCloseStyle.hover.background = null;
		btCloseStyle.font = font;
		if (GUI.Button(rectClose, string.Empty, btCloseStyle))
		{
			DestroySelf();
		}

		GUIStyle lb1Style = new GUIStyle(GUI.skin.label);
		lb1Style.wordWrap = true;
		lb1Style.alignment = TextAnchor.UpperCenter;
		lb1Style.font = font;
		// Font sizes scale with box height, at 22 and 18 points per 320 px.
		lb1Style.fontSize = (int)(22f*rectBg.height/320f);
		GUI.Label(rectTitle, title, lb1Style);

		GUIStyle lb2Style = new GUIStyle(GUI.skin.label);
		lb2Style.wordWrap = true;
		lb2Style.alignment = TextAnchor.UpperLeft;
		lb2Style.font = font;
		lb2Style.fontSize = (int)(18f*rectBg.height/320f);

		GUI.DrawTexture(rectBgInside, tBgInside);
		GUI.Label(rectContent, message, lb2Style);


		if (url_download.Length >= 3)
		{
			DrawTexture(rectBtOK, tBtOK);
			DrawTexture(rectBtCancel, tBtCancel);

			if (GUI.Button(rectBtOK, string.Empty, btCloseStyle))
			{
				Application.OpenURL(url_download);
				DestroySelf();
			}
			if (GUI.Button(rectBtCancel, string.Empty, btCloseStyle))
			{
				DestroySelf();
			}
		}
		else
		{
			// Without buttons, the inner panel stretches down to a twentieth of the box height
			// above the box's bottom edge. It is computed from rectBg, so repeating it every frame
			// gives the same result.
			rectBgInside.height = rectBg.y + rectBg.height - rectBgInside.y - rectBg.height/20;
			rectContent = new Rect(rectBgInside.x+rectBgInside.width/30, rectBgInside.y+rectBgInside.height/30, rectBgInside.width*14/15, rectBgInside.height*14/15);
		}

		GUIStyle btStyle = new GUIStyle(GUI.skin.button);
		btStyle.normal.background = null;
		btStyle.hover.background = null;
		btStyle.active.background = null;
		// This button takes any click the controls above did not, and does nothing with it.
		if (GUI.Button(new Rect(0, 0, screenW, screenH), string.Empty, btStyle))
		{
		}
	}

	public void SetParams(string title, string message, string url_download)
	{
		this.title = title;
		this.message = message;
		this.url_download = url_download;
	}

	/// <summary>
	/// Draws the texture at its own aspect ratio, as large as fits and centred in rect.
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

	private void DestroySelf()
	{
		// This destroys the PanelPopupMessage on RenbeDorMain.Instance, not necessarily this
		// instance.
		Destroy(RenbeDorMain.Instance.GetComponent<PanelPopupMessage>());
	}
}
