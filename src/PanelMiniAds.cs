/*
 * Draws an ad image in a given screen rectangle with IMGUI and lays an invisible button over the
 * same rectangle that opens the download link. ShowAds stores the rectangle and both links and
 * starts the image download; OnGUI draws nothing until url_image is set.
 */
using UnityEngine;
using System.Collections;

public class PanelMiniAds : MonoBehaviour
{
	private int x;
	private int y;
	private int width;
	private int height;
	private string url_image;
	private string url_download;
	private Texture2D imageGame;
	private GUIStyle btStyle;
	
	void OnGUI()
	{
		GUI.depth = 1;
		btStyle = new GUIStyle(GUI.skin.button);
		btStyle.normal.background = null;
		btStyle.hover.background = null;
		if (url_image != null)
		{
			GUI.DrawTexture(new Rect(x, y, width, height), imageGame);
			if (GUI.Button(new Rect(x, y, width, height), string.Empty, btStyle))
			{
				Application.OpenURL(url_download);
			}
		}
	}

	public void ShowAds(int x, int y, int width, int height, string url_image, string url_download)
	{
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
		this.url_image = url_image;
		this.url_download = url_download;
		StartCoroutine(DownloadAvatar(url_image));
	}

	private IEnumerator DownloadAvatar(string url)
	{
		// Only the first image is ever downloaded, so a later ShowAds call with another URL keeps
		// the earlier texture.
		if (imageGame != null)
			yield break;
		WWW www = new WWW (url);
		while (!www.isDone)
		{
			yield return null;
		}
		imageGame = www.texture;
	}
	
	public void DestroySelf()
	{
		Destroy(gameObject.GetComponent<PanelMiniAds>());
	}

}
