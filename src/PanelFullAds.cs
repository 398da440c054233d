/*
 * Shows a downloaded full-screen ad image with a close button in the top-right corner. SetParams
 * supplies the URLs and starts the download. A tap elsewhere opens the download URL, and any tap
 * or Escape removes the panel.
 */
using UnityEngine;
using System.Collections;

public class PanelFullAds : MonoBehaviour {

	public PanelFullAds()
	{}

	void Start ()
	{
		screenW = Screen.width;
		screenH = Screen.height;
		// The close button's side is 7% of the smaller screen side, for example 50.4 px on a
		// 1280x720 screen.
		btSize = Mathf.Min(screenW, screenH)*0.07f;
		image = (Texture2D)Resources.Load("RenbeDor/Sprites/Topup/button_exit", typeof(Texture2D));
	}

	void Update ()
	{
		if (Input.GetKey(KeyCode.Escape))
			DestroySelf();
		
	}

	void OnGUI()
	{
		GUI.depth = 1;
		btStyle = new GUIStyle(GUI.skin.button);
		btStyle.normal.background = null;
		btStyle.hover.background = null;
		GUI.DrawTexture(new Rect(0f, 0f, screenW, screenH), imageGame);
		if (GUI.Button(new Rect(screenW-btSize, 0f, btSize, btSize), image, btStyle))
		{
			DestroySelf();
		}
		// This button is drawn after the close button, so a click in the close button's area is
		// taken by the close button first.
		if (GUI.Button(new Rect(0, 0, screenW, screenH), string.Empty, btStyle))
		{
			Application.OpenURL(url_download);
			DestroySelf();
		}
	}

	private string url_image = string.Empty;
	private string url_download = string.Empty;
	private Texture2D image;
	private Texture2D imageGame;
	private GUIStyle btStyle;

	private float screenH, screenW;
	private float btSize;

	public void SetParams(string url_image, string url_download)
	{
		this.url_image = url_image;
		this.url_download = url_download;
		StartCoroutine(DownloadAvatar(url_image));
	}

	private IEnumerator DownloadAvatar(string url)
	{
		if (imageGame != null)
			yield break;
		WWW www = new WWW(url);
		while (!www.isDone)
			yield return null;
		
		this.imageGame = www.texture;
	}

	private void DestroySelf()
	{
		Destroy(RenbeDorMain.Instance.GetComponent<PanelFullAds>());
	}
}
