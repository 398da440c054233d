/*
 * Downloads a text list of games, picks one at random and shows its image on the attached
 * UITexture; a click then opens that game's link. Start begins the download, and downloadFileTXT
 * parses the list, stores the chosen image and link, and starts downLoadImg. urlDownload stays
 * empty until a valid line arrives.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class MoreGames
{
	public MoreGames()
	{
		
	}
	public string linkGame;
	public string linkImage;
	public string linkIcon;
	public string nameGame;
}

public class GetAds : MonoBehaviour 
{
	public List<MoreGames> listGames;
	private string _urlFileTXT = "http://moregames.example/moregame.txt";
	private string urlImage = string.Empty, urlDownload = string.Empty;
    
    void Start ()
    {
    	GetFileTXTFromUrl();
	}
	
	public void GetImageFromUrl(string url)
	{
		StartCoroutine(downLoadImg(url));
	}
	
	IEnumerator downLoadImg(string url)
	{
		
		WWW www = new WWW(url);
		yield return www;
		
		
		UITexture uiT = GetComponent<UITexture>();
		uiT.mainTexture = www.texture;
	}
	
	void GetFileTXTFromUrl()
	{
		StartCoroutine(downloadFileTXT());
	}
	
	IEnumerator downloadFileTXT()
	{
		listGames = new List<MoreGames>();
		WWW www = new WWW(_urlFileTXT);
		yield return www;
		string[] lines = www.data.Split('\n');

		for(int i = 0; i < lines.Length; i++)
		{
			// A line needs at least four semicolon-separated fields: "a;b;c;d" gives linkGame a,
			// linkImage b, nameGame c and linkIcon d, and any extra fields are ignored.
			string[] fields = lines[i].Split(';');
			if (fields.Length < 4)
				continue;
			MoreGames moreGame = new MoreGames();
			moreGame.linkGame = fields[0];
			moreGame.linkImage = fields[1];
			moreGame.nameGame = fields[2];
			moreGame.linkIcon = fields[3];
			listGames.Add(moreGame);
		}
		if (listGames.Count == 0)
			yield break;
		// With int bounds, Random.Range excludes its maximum, so the index runs from 0 to Count-1.
		MoreGames randomGame = listGames[UnityEngine.Random.Range(0, listGames.Count)];
		urlImage = randomGame.linkImage;
		urlDownload = randomGame.linkGame;
		GetImageFromUrl(urlImage);
	}

    void OnClick ()
    {
        Application.OpenURL (urlDownload);
    }
}
