/*
 * Draws a grid of enemy icons for the level stored in PlayerPrefs, then shifts this panel and its
 * HUD elements to suit the screen's aspect ratio. Each draw method walks a 4-column grid, reads
 * the matching Level table and keeps an icon only where a cell is 0.
 */
using UnityEngine;

public class ControlAvatarEnemy : MonoBehaviour {
	public GameObject avatarEnemy;
	public GameObject nullAvatarEnemy;
	private float ratio;
	public GameObject objStateLv;
	public Transform transTextLevel;
	public Transform transTextTime;
	public Transform transTextNumberTank;
	public Transform transBtnPause;
	public Transform transBtnSound;
	public Transform transBgStateLevel;
	public Transform transBtnFire;
	public UISprite sprStateLevel;
	int index;
	// Use this for initialization
	public void Start () {
		// 1, 2 and 3 pick easy, normal and hard; any other value, such as 0 when the key was never
		// saved, draws nothing but still runs the layout below.
		int stateLv = PlayerPrefs.GetInt ("state level");
		switch (stateLv) {
		case 1:
			DrawAvatarEnemyEasy ();
			break;
		case 2:
			DrawAvatarEnemyNormal ();
			break;
		case 3:
			DrawAvatarEnemyHard ();
			break;
		default:
			break;
		}
		// Aspect is width over height: 16:9 (1.78) and 16:10 (1.6) take the first branch, 3:2
		// (1.5) the second, and 4:3 (1.33) the last; only x is changed, y and z are kept.
		if (Camera.main.aspect >= 1.6) {
			transform.localPosition = new Vector3 (1100, transform.localPosition.y, transform.localPosition.z);
		} else if (Camera.main.aspect >= 1.5) {
			transform.localPosition = new Vector3 (1000, transform.localPosition.y, transform.localPosition.z);
		} else {
			//check position btn when layout 4:3
			transform.localPosition = new Vector3(923,transform.localPosition.y,transform.localPosition.z);
			print("4:3");
			transTextLevel.localPosition = new Vector3(62,transTextLevel.localPosition.y,transTextLevel.localPosition.z);
			transTextTime.localPosition = new Vector3(62,transTextTime.localPosition.y,transTextTime.localPosition.z);
			transTextNumberTank.localPosition = new Vector3(62,transTextNumberTank.localPosition.y,transTextNumberTank.localPosition.z);
			transBtnPause.localPosition = new Vector3(-64,transBtnPause.localPosition.y,transBtnPause.localPosition.z);
			transBtnSound.localPosition = new Vector3(-64,transBtnSound.localPosition.y,transBtnSound.localPosition.z);
			sprStateLevel.SetDimensions(136,51);
			transBgStateLevel.localPosition = new Vector3(-62,transBgStateLevel.localPosition.y,transBgStateLevel.localPosition.z);
		}
	}

	void DrawAvatarEnemyEasy () {
		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < 4; j++) {
				GameObject objRec = Instantiate(nullAvatarEnemy,new Vector3 (j * 0.28f, i * 0.28f),transform.rotation) as GameObject;
				// Cells are 0.28 world units apart, so i = 2, j = 3 is (0.84, 0.56) and its icon
				// goes to (0.84, 1.86); nonzero cells keep the placeholder instead of an icon.
				if (Level.easyLevel[i,j] == 0) {
					GameObject enemy = Instantiate(avatarEnemy,new Vector3 (objRec.transform.position.x, objRec.transform.position.y + 1.3f),transform.rotation) as GameObject;
					enemy.transform.parent = gameObject.transform;
					Destroy(objRec);
				}
			}
		}	
	}

	void DrawAvatarEnemyNormal () {
		for (int i = 0; i < 6; i++) {
			for (int j = 0; j < 4; j++) {
				GameObject objRec = Instantiate(nullAvatarEnemy,new Vector3 (j * 0.28f, i * 0.28f),transform.rotation) as GameObject;
				if (Level.normalLevel[i,j] == 0) {
					GameObject enemy = Instantiate(avatarEnemy,new Vector3 (objRec.transform.position.x, objRec.transform.position.y + 1f),transform.rotation) as GameObject;
					enemy.transform.parent = gameObject.transform;
					Destroy(objRec);
				}
			}
		}	
	}

	void DrawAvatarEnemyHard () {
		for (int i = 0; i < 7; i++) {
			for (int j = 0; j < 4; j++) {
				GameObject objRec = Instantiate(nullAvatarEnemy,new Vector3 (j * 0.28f, i * 0.28f),transform.rotation) as GameObject;
				if (Level.hardLevel[i,j] == 0) {
					// The raise shrinks as the rows grow (1.3, 1.0, 0.7), so each mode's top row
					// sits near y = 2.4: 1.12 + 1.3, 1.4 + 1.0 and 1.68 + 0.7.
					GameObject enemy = Instantiate(avatarEnemy,new Vector3 (objRec.transform.position.x, objRec.transform.position.y + 0.7f),transform.rotation) as GameObject;
					enemy.transform.parent = gameObject.transform;
					Destroy(objRec);
				}
			}
		}	
	}
}
