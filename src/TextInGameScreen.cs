/*
 * Shows localized in-game status labels on a TextMesh, choosing the text from the GameObject's
 * name, shared GameContext flags and a language code saved in PlayerPrefs. Start sets the draw
 * layer and color, scales the horizontal position to the screen's aspect ratio, and reads the
 * language once. Each frame, Update picks the words for the current game state and raises the
 * sorting order so the labels draw above lower-order renderers on the same layer.
 */
using UnityEngine;

public class TextInGameScreen : MonoBehaviour {
	// Use this for initialization
	TextMesh textMesh;
	/// <summary>
	/// Read only in Start, so a language change saved later is not seen until this object starts
	/// again.
	/// </summary>
	string language;
	void Start () {
		this.gameObject.GetComponent<Renderer> ().sortingLayerName = "TextMesh";
		this.gameObject.GetComponent<Renderer> ().sortingOrder = 1;
		textMesh = this.gameObject.GetComponent<TextMesh> ();
		textMesh.color = Color.yellow;
		// Compares the screen's aspect ratio with 960x640, e.g. 960x640 gives 1 and 1280x720 gives
		// 819200/691200 ≈ 1.185, so x stretches on wider screens.
		float rate = (float)(640*Screen.width)/(960*Screen.height);
        float xText = transform.localPosition.x * rate;
		transform.localPosition = new Vector3(xText,transform.localPosition.y,0);
		// If the key is missing or holds another code, none of the language branches match and the
		// text is never set.
		language = PlayerPrefs.GetString ("language");
	}
	
	// Update is called once per frame
	void Update () {
		// The object's name selects which word of the two-word message it shows, so renaming it in
		// the scene disables its updates.
		switch (this.gameObject.name) {
			case "label 1": 
			{
				// Tested before IS_WIN, so if both flags are set this label shows the
				// game-over/start wording.
				if(GameContext.IS_GAME_OVER || GameContext.START_GAME){
					if(language == "EN"){
						textMesh.text = "GAME";
					}else if(language == "VN"){
						textMesh.text = "Trò chơi";
					}else if(language == "CN"){
						textMesh.text = "游戏";
					}else if(language == "RU"){
						textMesh.text = "игра";
					}
				}else if(GameContext.IS_WIN){
					if(language == "EN"){
						textMesh.text = "STAGE";
					}else if(language == "VN"){
						textMesh.text = "Màn chơi";
					}else if(language == "CN"){
						textMesh.text = "舞台";
					}else if(language == "RU"){
						textMesh.text = "этап";
					}
				}
				this.gameObject.GetComponent<Renderer>().sortingLayerName= "TextMesh";
				this.gameObject.GetComponent<Renderer>().sortingOrder=5;
			}break;
			case "label 2": 
			{
				// Either end state clears this middle label, leaving the first and third labels to
				// read as one message.
				if(GameContext.IS_GAME_OVER){
					textMesh.text = string.Empty;
				}
				else if(GameContext.IS_WIN){
					textMesh.text = string.Empty;
				}
				this.gameObject.GetComponent<Renderer>().sortingLayerName= "TextMesh";
				this.gameObject.GetComponent<Renderer>().sortingOrder=5;
			}break;
			case "label 3": 
			{
				// Priority is game over, then win, then start, and with no flag set the previous
				// text stays.
				if(GameContext.IS_GAME_OVER){
					if(language == "EN"){
						textMesh.text = "OVER";
					}else if(language == "VN"){
						textMesh.text = "Kết thúc";
					}else if(language == "CN"){
						textMesh.text = "以上";
					}else if(language == "RU"){
						textMesh.text = "закончена";
					}
				}
				else if (GameContext.IS_WIN)
				{
					if(language == "EN"){
						textMesh.text = "COMPLETE";
					}else if(language == "VN"){
						textMesh.text = "Hoàn thành";
					}else if(language == "CN"){
						textMesh.text = "完成";
					}else if(language == "RU"){
						textMesh.text = "закончена";
					}
				}
				else if (GameContext.START_GAME) {
					if(language == "EN"){
						textMesh.text = "START";
					}else if(language == "VN"){
						textMesh.text = "Bắt đầu";
					}else if(language == "CN"){
						textMesh.text = "开始";
					}else if(language == "RU"){
						textMesh.text = "начинается";
					}
				}
				this.gameObject.GetComponent<Renderer>().sortingLayerName= "TextMesh";
				this.gameObject.GetComponent<Renderer>().sortingOrder=5;
			}break; 
			
			default : break;
		}

	}
}
