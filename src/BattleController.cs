using UnityEngine;

/// <summary>
/// Runs the battle scene: loads the saved progress once per run, fills the enemy slots, starts
/// play, passes damage on, and starts and ends the boss battle and the special dungeon.
/// </summary>
public class BattleController : MonoBehaviour {

	// Enemy slots 0-3, and the boss in slot 4.
	public GameObject[] enemyObj;

	public GameObject tyutorealObj;
	public UIButton bossButton;
	public UIButton mapButton;

	public GameObject leaderBoard;

	private static bool loadFlg;

	private bool endFlg;

	void Awake(){
		if(!loadFlg){
			long.TryParse(PlayerPrefs.GetString("HaveExp"), out GlobalParam.HaveExp);
			long.TryParse(PlayerPrefs.GetString("HaveGold"), out GlobalParam.haveGold);
			GetState.GetPlayerState();
			GlobalParam.MissionID = PlayerPrefs.GetInt("currentArea");
			GlobalParam.SPDansionFloor = PlayerPrefs.GetInt("SPDansionFloor");
			if(Application.systemLanguage == SystemLanguage.Japanese){
				GlobalParam.langage = GlobalParam.LANGAGE.JP;
			}else{
				GlobalParam.langage = GlobalParam.LANGAGE.EN;
			}
			loadFlg = true;
		}

		// The step tutorial runs until it has been finished once.
		GlobalParam.tyutorealFlg = PlayerPrefs.GetString("TyutorealFlg") != "true";
		tyutorealObj.SetActive(GlobalParam.tyutorealFlg);
		// Tutorial step 5 has already enabled the boss button.
		bossButton.isEnabled = !GlobalParam.tyutorealFlg || PlayerPrefs.GetInt("TyutorealNum") > 5;
		mapButton.isEnabled = !GlobalParam.tyutorealFlg;
	}

	void Start(){
		GlobalParam.LiveEnemyObj[4] = null;
		int enemySlot = GlobalParam.partyNum + 1;
		if(enemySlot > 4){
			enemySlot = 4;
		}
		for(int i = 0; i < enemySlot; i++){
			GlobalParam.LiveEnemyObj[i] = enemyObj[i];
			EnemySpriteShow(i);
		}
		GlobalParam.nextStep = GlobalParam.STEP.GAME;
	}

	void Update(){
		GlobalParam.nowStep = GlobalParam.nextStep;

		if(!GlobalParam.DansionFlg || endFlg){
			return;
		}

		if(GlobalParam.nowStep == GlobalParam.STEP.GAME){
			// The boss comes in once the regular enemies are gone.
			if(!GlobalParam.BossApperFlg && enemyObj[4] != null && !enemyObj[4].activeSelf){
				bool enemyLiveFlg = false;
				for(int i = 0; i < 4; i++){
					if(GlobalParam.LiveEnemyObj[i]){
						enemyLiveFlg = true;
					}
				}
				if(!enemyLiveFlg){
					enemyObj[4].SetActive(true);
					GlobalParam.LiveEnemyObj[4] = enemyObj[4];
				}
			}
		}else if(GlobalParam.nowStep == GlobalParam.STEP.GAMECLEAR){
			// The demon king may follow the boss: play goes on until it falls.
			if(GlobalParam.demonKingFlg){
				GlobalParam.nextStep = GlobalParam.STEP.GAME;
			}else{
				endFlg = true;
				Invoke("BattleClear", 4f);
			}
		}else if(GlobalParam.nowStep == GlobalParam.STEP.GAMEOVER){
			endFlg = true;
			Invoke("ReturnIdle", 3f);
		}
	}

	void BattleClear(){
		// The tutorial step reached in the boss battle is kept.
		if(GlobalParam.tyutorealFlg){
			PlayerPrefs.SetInt("TyutorealNum", GlobalParam.tyutrealNum);
		}

		if(GlobalParam.SPDansionFlg){
			GlobalParam.SPDansionFloor++;
			PlayerPrefs.SetInt("SPDansionFloor", GlobalParam.SPDansionFloor);
			PlayerPrefs.Save();
			leaderBoard.SendMessage("ScorePost");
			SPDansionBattle();
			return;
		}

		if(PlayerPrefs.GetInt("MissonCler") < GlobalParam.MissionID + 1){
			PlayerPrefs.SetInt("MissonCler", GlobalParam.MissionID + 1);
		}
		if(GlobalParam.MissionID + 1 < GameData.MissionData.GetLength(0)){
			GlobalParam.MissionID++;
			PlayerPrefs.SetInt("currentArea", GlobalParam.MissionID);
			ReturnIdle();
		}else{
			PlayerPrefs.SetString("HaveExp", GlobalParam.HaveExp.ToString());
			PlayerPrefs.SetString("HaveGold", GlobalParam.haveGold.ToString());
			PlayerPrefs.Save();
			BattleEnd();
			Application.LoadLevel("Ending");
		}
	}

	void ReturnIdle(){
		PlayerPrefs.Save();
		BattleEnd();
		Application.LoadLevel("Main");
	}

	void BattleEnd(){
		GlobalParam.DansionFlg = false;
		GlobalParam.SPDansionFlg = false;
		GlobalParam.BossApperFlg = false;
		GlobalParam.SPDansionBossFlg = false;
		GlobalParam.demonKingFlg = false;
		GlobalParam.enemyNum = 0;
		GlobalParam.PlayerDeadNum = 0;
	}

	public void BossBattle(){
		StartBattle(false);
	}

	public void SPDansionBattle(){
		StartBattle(true);
	}

	void StartBattle(bool spFlg){
		BattleEnd();
		GlobalParam.DansionFlg = true;
		GlobalParam.SPDansionFlg = spFlg;
		Application.LoadLevel("Main");
	}

	public void ShopButton(){
		BattleEnd();
		GlobalParam.ShopReroadFlg = false;
		Application.LoadLevel("Shop");
	}

	void OnApplicationPause(bool pauseStatus){
		if(!pauseStatus){
			GlobalParam.expTimeCheckFlg = true;
		}
	}

	public void PlayerDamage(int target, long damage){
		// PlayerControoler.Damage adds its argument.
		if(GlobalParam.LivePlayerObj[target]){
			GlobalParam.LivePlayerObj[target].SendMessage("Damage", -damage);
		}
	}

	public void EnemyDamage(int target, long damage){
		// An enemy already at 0 HP waits for its slot to refill and takes no more hits.
		if(GlobalParam.LiveEnemyObj[target] && GlobalParam.LiveEnemyObj[target].GetComponent<EnemyControoler>().HP > 0){
			GlobalParam.LiveEnemyObj[target].SendMessage("Damage", damage);
		}
	}

	public void EnemySpriteShow(int slot){
		int enemyId;
		if(GlobalParam.SPDansionFlg){
			enemyId = Random.Range(0, GameData.enemyStatsType.GetLength(0));
		}else{
			// Mission m's regular enemies are enemyParam rows m*3 to m*3+2.
			enemyId = GlobalParam.MissionID * 3 + Random.Range(0, 3);
		}
		enemyObj[slot].SendMessage("ChoiceSprite", enemyId);
	}
}
