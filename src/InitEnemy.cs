/*
 * Spawns enemy tanks for the current difficulty and removes one icon from listAvatarEnemy per
 * spawn. Start gathers the icons tagged "Avatar Enemy" and runs an opening wave of four timed
 * spawns; Update answers two GameContext flags, a bomb that destroys every live tank and restarts
 * the wave, and a death that triggers one replacement spawn. All spawns share
 * GameContext.QUANTITY_ENEMY, which counts tanks spawned so far, holds them under the level's
 * limit and indexes the icon to remove, and listEnemyAlive, whose size caps how many are on the
 * map.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class InitEnemy : MonoBehaviour {
	private GameObject getEnemy;
	public GameObject appear;
	public GameObject[] enemy;
	public Transform[] posBornEnemy;
	public IList<GameObject> listEnemyAlive;
	public IList<GameObject> listAvatarEnemy;
	public GameObject explosion;
	int stateLevel;
	int numberEnemyAlive;

	void Awake(){

	}

	void Start () {
		// The same "state level" key as the icon grid: 1, 2 and 3 choose which limit applies, and
		// other values spawn nothing.
		stateLevel = PlayerPrefs.GetInt ("state level");
		listEnemyAlive = new List<GameObject> ();
		listAvatarEnemy = new List<GameObject> ();
		foreach(GameObject objAvatar in GameObject.FindGameObjectsWithTag("Avatar Enemy")){
			listAvatarEnemy.Add(objAvatar);
		}
		StartCoroutine (initEnemy ());
	}


	void Update () {
		if(GameContext.BONUS_TIME_BOMB){
			// Taken before the loop, so a bomb on an empty map counts no tank.
			numberEnemyAlive = listEnemyAlive.Count;
			for (int i = 0; i < listEnemyAlive.Count; i++) {
				// Each tank leaves an explosion and adds one to the count for its type, matched on
				// the 16 names; a tank with another name is destroyed without a type count.
				GameObject obj = Instantiate (explosion, listEnemyAlive.ElementAt (i).transform.position, listEnemyAlive.ElementAt (i).transform.rotation) as GameObject;
				Singleton.Instance().SortLayerParticles(obj,"TextMesh",10);
				if (listEnemyAlive.ElementAt (i).name.Equals ("Enemy1_blue") || listEnemyAlive.ElementAt (i).name.Equals ("Enemy1_red") || listEnemyAlive.ElementAt (i).name.Equals ("Enemy1_white") || listEnemyAlive.ElementAt (i).name.Equals ("Enemy1_yellow")) {
					GameContext.NUMBER_ENEMY_1 ++;
				} else if (listEnemyAlive.ElementAt (i).name.Equals ("Enemy2_blue") || listEnemyAlive.ElementAt (i).name.Equals ("Enemy2_red") || listEnemyAlive.ElementAt (i).name.Equals ("Enemy2_white") || listEnemyAlive.ElementAt (i).name.Equals ("Enemy2_yellow")) {
					GameContext.NUMBER_ENEMY_2 ++;
				} else if (listEnemyAlive.ElementAt (i).name.Equals ("Enemy3_blue") || listEnemyAlive.ElementAt (i).name.Equals ("Enemy3_red") || listEnemyAlive.ElementAt (i).name.Equals ("Enemy3_white") || listEnemyAlive.ElementAt (i).name.Equals ("Enemy3_yellow")) {
					GameContext.NUMBER_ENEMY_3 ++;
				} else if (listEnemyAlive.ElementAt (i).name.Equals ("Enemy4_blue") || listEnemyAlive.ElementAt (i).name.Equals ("Enemy4_red") || listEnemyAlive.ElementAt (i).name.Equals ("Enemy4_white") || listEnemyAlive.ElementAt (i).name.Equals ("Enemy4_yellow")) {
					GameContext.NUMBER_ENEMY_4 ++;
				}
				Destroy (listEnemyAlive.ElementAt (i));
			}
			// Cleared only after the loop so the indices walked above stay in place; the totals
			// then move by the count taken before the loop, so 3 tanks add 3 to
			// NUMBER_ENEMY_IS_DEAD and take 3 from totalEnemy, and the opening wave restarts.
			listEnemyAlive.Clear ();
			StartCoroutine (initEnemy ());
			GameContext.NUMBER_ENEMY_IS_DEAD += numberEnemyAlive;
			Debug.Log("Number enemy dead: " + GameContext.NUMBER_ENEMY_IS_DEAD);
			GameContext.totalEnemy -= numberEnemyAlive;
			print ("total enemy " + GameContext.totalEnemy);
			// Reset so the bomb acts once per setting of the flag.
			GameContext.BONUS_TIME_BOMB = false;
		}
		if (GameContext.ENEMY_IS_DEAD) {
			// Each frame the flag is found set starts one replacement spawn; several deaths before
			// the flag is read still give a single spawn.
			StartCoroutine (bornEnemy());
			GameContext.ENEMY_IS_DEAD = false;
		}
	}


	IEnumerator SetInitEnemy(Transform posToBornEnemy){
		getEnemy = enemy [Random.Range (0, enemy.Length)];
		if (stateLevel == 1) {
			// The map cap is checked only here; after the one-second appear effect only the level
			// limit is checked again, since other spawns may have raised QUANTITY_ENEMY meanwhile.
			if (listEnemyAlive.Count < GameContext.MAX_ENEMY_IN_MAP && GameContext.QUANTITY_ENEMY < GameContext.EASY_LEVEL) {
				Instantiate(appear,posToBornEnemy.position,posToBornEnemy.rotation);
				yield return  new WaitForSeconds(1f);
				if(GameContext.QUANTITY_ENEMY < GameContext.EASY_LEVEL){
					GameObject currentEnemy = Instantiate(getEnemy,posToBornEnemy.position,posToBornEnemy.rotation) as GameObject;
					listEnemyAlive.Add(currentEnemy);
					// Copying the prefab's name drops the "(Clone)" suffix Instantiate adds, so
					// the bomb in Update can match the tank by its type name.
					currentEnemy.name = getEnemy.name;
					// The tank is counted as it appears, so a spawn during the wait below sees it;
					// its icon, taken before the increment (0, 1, 2 and so on), goes 0.5 s later.
					int avatar = GameContext.QUANTITY_ENEMY++;
					yield return new WaitForSeconds(0.5f);
					Destroy(listAvatarEnemy.ElementAt(avatar));
				}
			} 
		} else if (stateLevel == 2) {
			if (listEnemyAlive.Count < GameContext.MAX_ENEMY_IN_MAP && GameContext.QUANTITY_ENEMY < GameContext.NORMAL_LEVEL) {
				Instantiate(appear,posToBornEnemy.position,posToBornEnemy.rotation);
				yield return  new WaitForSeconds(1f);
				if(GameContext.QUANTITY_ENEMY < GameContext.NORMAL_LEVEL){
					GameObject currentEnemy = Instantiate(getEnemy,posToBornEnemy.position,posToBornEnemy.rotation) as GameObject;
					listEnemyAlive.Add(currentEnemy);
					currentEnemy.name = getEnemy.name;
					int avatar = GameContext.QUANTITY_ENEMY++;
					yield return new WaitForSeconds(0.5f);
					Destroy(listAvatarEnemy.ElementAt(avatar));
				}
			} 
		} else if (stateLevel == 3) {
			if(listEnemyAlive.Count < GameContext.MAX_ENEMY_IN_MAP && GameContext.QUANTITY_ENEMY < GameContext.HARD_LEVEL ){
				Instantiate(appear,posToBornEnemy.position,posToBornEnemy.rotation);
				yield return  new WaitForSeconds(1f);
				if(GameContext.QUANTITY_ENEMY < GameContext.HARD_LEVEL){
					GameObject currentEnemy = Instantiate(getEnemy,posToBornEnemy.position,posToBornEnemy.rotation) as GameObject;
					listEnemyAlive.Add(currentEnemy);
					currentEnemy.name = getEnemy.name;
					int avatar = GameContext.QUANTITY_ENEMY++;
					yield return new WaitForSeconds(0.5f);
					Destroy(listAvatarEnemy.ElementAt(avatar));
				}
			}
		}
	}

	IEnumerator initEnemy() {
				// Spawns start 2, 3.5, 5 and 7.5 seconds after the call, at points 0, 1, 2 and a
				// random one, so posBornEnemy needs at least three entries; with each spawn's own
				// one-second appear effect, tanks show at 3, 4.5, 6 and 8.5 seconds.
				yield return new WaitForSeconds (2f);
				StartCoroutine(SetInitEnemy(posBornEnemy[0]));
				yield return new WaitForSeconds (1.5f);
				StartCoroutine(SetInitEnemy(posBornEnemy[1]));
				yield return new WaitForSeconds (1.5f);
				StartCoroutine(SetInitEnemy(posBornEnemy[2]));
				yield return new WaitForSeconds (2.5f);
				StartCoroutine(SetInitEnemy(posBornEnemy [Random.Range (0, posBornEnemy.Length)]));
	}

	GameObject randomEnemy(GameObject otherEnemy){
		// Redraws until the name differs from otherEnemy's, so enemy must hold at least one prefab
		// with another name or the loop does not end.
		GameObject randEnemy = enemy[Random.Range(0,enemy.Length)];
			while (randEnemy.name == otherEnemy.name){
			randEnemy = enemy[Random.Range(0,enemy.Length)];
		}
		return randEnemy;
	}

	/// <summary>
	/// Replacement spawn at a random point. As in SetInitEnemy, the limit is checked again after
	/// the wait, since other spawns may have reached it meanwhile.
	/// </summary>
	IEnumerator bornEnemy(){
		// Unlike SetInitEnemy, the prefab and spawn point are locals picked here, and the icon at
		// the current QUANTITY_ENEMY goes at once rather than 0.5 s later.
		GameObject getEnemy = enemy[Random.Range(0,enemy.Length)];
		Transform getPosEnemy = posBornEnemy[Random.Range(0,posBornEnemy.Length)];
		if(stateLevel == 1){
			if(listEnemyAlive.Count < GameContext.MAX_ENEMY_IN_MAP && GameContext.QUANTITY_ENEMY < GameContext.EASY_LEVEL){
				Instantiate(appear,getPosEnemy.position,getPosEnemy.rotation);
				yield return new WaitForSeconds(1f);
				if(GameContext.QUANTITY_ENEMY < GameContext.EASY_LEVEL){
					GameObject randEnemy = Instantiate(getEnemy,getPosEnemy.position,getPosEnemy.rotation) as GameObject;

					//destroy background enemy
					Destroy(listAvatarEnemy.ElementAt(GameContext.QUANTITY_ENEMY));
					GameContext.QUANTITY_ENEMY++;

					randEnemy.name = getEnemy.name;
					listEnemyAlive.Add(randEnemy);
				}
			}
		}
		if(stateLevel == 2){
			if(listEnemyAlive.Count < GameContext.MAX_ENEMY_IN_MAP && GameContext.QUANTITY_ENEMY < GameContext.NORMAL_LEVEL){
				Instantiate(appear,getPosEnemy.position,getPosEnemy.rotation);
				yield return new WaitForSeconds(1f);
				if(GameContext.QUANTITY_ENEMY < GameContext.NORMAL_LEVEL){
					GameObject randEnemy = Instantiate(getEnemy,getPosEnemy.position,getPosEnemy.rotation) as GameObject;

					Destroy(listAvatarEnemy.ElementAt(GameContext.QUANTITY_ENEMY));
					GameContext.QUANTITY_ENEMY++;

					randEnemy.name = getEnemy.name;
					listEnemyAlive.Add(randEnemy);
				}
			}
		}
		if(stateLevel == 3){
			if(listEnemyAlive.Count < GameContext.MAX_ENEMY_IN_MAP && GameContext.QUANTITY_ENEMY < GameContext.HARD_LEVEL){
				Instantiate(appear,getPosEnemy.position,getPosEnemy.rotation);
				yield return new WaitForSeconds(1f);
				if(GameContext.QUANTITY_ENEMY < GameContext.HARD_LEVEL){
					GameObject randEnemy = Instantiate(getEnemy,getPosEnemy.position,getPosEnemy.rotation) as GameObject;
			
					Destroy(listAvatarEnemy.ElementAt(GameContext.QUANTITY_ENEMY));
					GameContext.QUANTITY_ENEMY++;
					randEnemy.name = getEnemy.name;
					listEnemyAlive.Add(randEnemy);
				}
			}
		}
	}
}
