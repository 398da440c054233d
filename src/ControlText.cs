/*
 * Sets the localized words of the start, game-over and win banner on TextMesh objects named label
 * 1, label 2 and label 3. Start puts the text on the TextMesh sorting layer, colors it yellow and
 * scales its x position by the screen's aspect against a 960 by 640 layout. Each frame Update
 * reads the language from ControlGame.Instance, and the object's name plus the GameContext flags
 * choose the text.
 */
using UnityEngine;

public class ControlText : MonoBehaviour
{

	private TextMesh textMesh;
	private string language;

	// Use this for initialization
	void Start ()
	{
		gameObject.GetComponent<Renderer>().sortingLayerName = "TextMesh";
		gameObject.GetComponent<Renderer>().sortingOrder = 1;

		textMesh = gameObject.GetComponent<TextMesh> ();
		textMesh.color = Color.yellow;

		//Set position for text mesh
		float ratio = (float)(640 * Screen.width) / (960 * Screen.height);
		// ratio compares the screen's aspect to 960:640. A 1920 by 1080 screen gives 1228800 /
		// 1036800, about 1.185, so the local x grows by that factor, while a 960 by 640 screen
		// leaves it in place.
		float x = transform.localPosition.x * ratio;
		transform.localPosition = new Vector3 (x, transform.localPosition.y, 0);
	}
	
	// Update is called once per frame
	void Update ()
	{
		//set text for text mesh
		language = ControlGame.Instance.language;

		// A language other than EN, VN, CN and RU leaves the text as it was; the lookup above
		// throws if no ControlGame is in the scene.
		switch (gameObject.name) 
		{
		case "label 1":
			// Game over and start are checked before win, so label 1 reads GAME whenever either of
			// those flags is set.
			if (GameContext.IS_GAME_OVER || GameContext.START_GAME) {
				if (language == "EN") {
					textMesh.text = "GAME";
				} else if (language == "VN") {
					textMesh.text = "Trò chơi";
				} else if (language == "CN") {
					textMesh.text = "游戏";
				} else if (language == "RU") {
					textMesh.text = "игра";
				}
			} else if (GameContext.IS_WIN) {
				// STAGE is set first so an unknown language still shows it on a win.
				textMesh.text = "STAGE";
				if (language == "EN") {
					textMesh.text = "STAGE";
				} else if (language == "VN") {
					textMesh.text = "Màn chơi";
				} else if (language == "CN") {
					textMesh.text = "舞台";
				} else if (language == "RU") {
					textMesh.text = "этап";
				}
			}
			// Each of the three named labels gets sorting order 5 again on every frame.
			gameObject.GetComponent<Renderer>().sortingLayerName = "TextMesh";
			gameObject.GetComponent<Renderer>().sortingOrder = 5;
			break;

		case "label 2":
			// The middle label is blanked on either ending and left as it is otherwise.
			if (GameContext.IS_GAME_OVER) {
				textMesh.text = "";
			} else if (GameContext.IS_WIN) {
				textMesh.text = "";
			}
			gameObject.GetComponent<Renderer>().sortingLayerName = "TextMesh";
			gameObject.GetComponent<Renderer>().sortingOrder = 5;
			break;

		case "label 3":
			if (GameContext.IS_GAME_OVER) {
				if (language == "EN") {
					textMesh.text = "OVER";
				} else if (language == "VN") {
					textMesh.text = "Kết thúc";
				} else if (language == "CN") {
					textMesh.text = "以上";
				} else if (language == "RU") {
					textMesh.text = "близко";
				}
			} else if (GameContext.IS_WIN) {
				if (language == "EN") {
					textMesh.text = "COMPLETE";
				} else if (language == "VN") {
					textMesh.text = "Hoàn thành";
				} else if (language == "CN") {
					textMesh.text = "完成";
				} else if (language == "RU") {
					textMesh.text = "полный";
				}
			} else if (GameContext.START_GAME) {
				if (language == "EN") {
					textMesh.text = "START";
				} else if (language == "VN") {
					textMesh.text = "Bắt đầu";
				} else if (language == "CN") {
					textMesh.text = "开始";
				} else if (language == "RU") {
					textMesh.text = "начало";
				}
			}
			gameObject.GetComponent<Renderer>().sortingLayerName = "TextMesh";
			gameObject.GetComponent<Renderer>().sortingOrder = 5;
			break;
		default:
			break;
		}
	}
}
