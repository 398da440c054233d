/*
 * One game entry: SetIconGame starts the icon download and sets the label from nameGame at once,
 * so assign nameGame first; a click opens linkDownload.
 */
using UnityEngine;
using System.Collections;

public class ItemMoreGame : MonoBehaviour 
{
	public UITexture iconGame;
	public string linkDownload;
	public UILabel lblNameGame;
	public string nameGame;
	void OnClick ()
    {
        Application.OpenURL (linkDownload);
    }
    
	IEnumerator LoadIconGame (string urlIconGame)
	{
		
		WWW www = new WWW(urlIconGame);
		yield return www;
	
		iconGame.mainTexture = www.texture;
	}
	public void SetIconGame(string _urlIconGame)
	{
		StartCoroutine(LoadIconGame(_urlIconGame));
		lblNameGame.text = nameGame;
	}
}
