/*
 * Plays an enemy's death: ChoiceSprite takes the enemy id, moves this object to the default enemy
 * sprite's spot, fires the death effect, spawns gold coins, shows the enemy's atlas sprite at
 * triple size and starts its tween, then hides the object after one second. On a boss kill it sets
 * bossDeadFlg first, so each DeafEffPlay call, immediate or delayed up to 3.2 seconds, scatters
 * its effect around enemyTarget. Coins spawn at enemyTarget and are given the shared
 * soundController.
 */
using UnityEngine;

public class DeadEnemy : MonoBehaviour {

	//オブジェクト
	public UIAtlas atlas;
	public UISprite deadEnemySprite;

	//デフォルト敵
	public GameObject defoltEnemySprite;

	//撃破エフェクト
	public GameObject deadEff;

	public GameObject enemyTarget;
	public GameObject Gold;

	//フィールド変数
	private int EnemyID;

	//サウンド
	public SoundController soundController;

	//ボスフラグ
	private bool bossDeadFlg;
	public int deadAudioNum;
	void ChoiceSprite(int _EnemyID){
		EnemyID = _EnemyID;
		//生成場所決定
		gameObject.transform.position = defoltEnemySprite.transform.position;
		int missionBatleMax=0;
		//ダンジョン用
		if(GlobalParam.SPDansionFlg){
			missionBatleMax = 25;

		}else{
			missionBatleMax = GameData.MissionData[GlobalParam.MissionID,0];
		}
		//ボス判定
		// EnemyDead has already counted this kill, so only the boss is past the mission's total.
		if(GlobalParam.enemyNum >missionBatleMax){
			bossDeadFlg = true;
			// The boss gets one effect now plus twelve delayed ones, spaced ever wider from 0.15 s
			// to 3.2 s.
			DeafEffPlay();
			//時間差でエフェクト出す
			Invoke("DeafEffPlay",0.15f);
			Invoke("DeafEffPlay",0.30f);
			Invoke("DeafEffPlay",0.45f);
			Invoke("DeafEffPlay",0.60f);
			Invoke("DeafEffPlay",0.75f);
			Invoke("DeafEffPlay",0.95f);
			Invoke("DeafEffPlay",1.15f);
			Invoke("DeafEffPlay",1.40f);
			Invoke("DeafEffPlay",1.70f);
			Invoke("DeafEffPlay",2.10f);
			Invoke("DeafEffPlay",2.60f);
			Invoke("DeafEffPlay",3.20f);
		}else{
			DeafEffPlay();
		}
		//最小値のドロップアイテム数生成
		//ダンジョン用
		int goldAllValue=0;
		if(GlobalParam.SPDansionFlg){
			// The int overload of Random.Range excludes its upper bound, so the dungeon base is 20
			// to 24 before goldUp is added.
			int randomGold = Random.Range(20,25);
			goldAllValue= randomGold+ GlobalParam.goldUp;
			
		}else{
			goldAllValue = GameData.enemyParam[EnemyID,6] + GlobalParam.goldUp;
		}
		int GoldLank=0;
		// Splits the gold total into coin ranks, largest fitting first; each pass subtracts that
		// rank's amount and spawns one coin. Example: 23 gives rank 8 (−20) leaving 3, rank 2 (−2)
		// leaving 1, rank 1 (−1) leaving 0. As a do-while it spawns at least one coin even when
		// the total is 0 or less.
		do{
			if(goldAllValue <2){
				goldAllValue -= 1;
				GoldLank = 1;
			}else if(goldAllValue <4){
				goldAllValue -= 2;
				GoldLank = 2;
			}else if(goldAllValue <6){
				goldAllValue -= 4;
				GoldLank = 3;
			}else if(goldAllValue <8){
				goldAllValue -= 6;
				GoldLank = 4;
			}else if(goldAllValue <10){
				goldAllValue -= 8;
				GoldLank = 5;
			}else if(goldAllValue <15){
				goldAllValue -= 10;
				GoldLank = 6;
			}else if(goldAllValue <20){
				goldAllValue -= 15;
				GoldLank = 7;
			}else {
				goldAllValue -= 20;
				GoldLank = 8;
			}
			InstanceGold(GoldLank);
		}while(goldAllValue >0);
				
		//敵生成用テキスト取得
		string spriteName = string.Empty;
		//敵テキスト生成
		if(GlobalParam.SPDansionFlg && EnemyID != 84){
			if(GlobalParam.SPDansionBossFlg){
				spriteName = "SPMonsterBoss_" + EnemyID.ToString();
			}else{
				spriteName = "SPMonster_" + EnemyID.ToString();
			}
		}else{
			spriteName = EnemyID.ToString();
		}
		// Size is read from the atlas entry and tripled, so the dying sprite keeps each enemy's
		// own proportions.
		int enemyHeight = atlas.GetSprite(spriteName).height;
		int enemyWidth = atlas.GetSprite(spriteName).width;
		deadEnemySprite.spriteName = spriteName;
		deadEnemySprite.height = enemyHeight*3;
		deadEnemySprite.width = enemyWidth*3;

		Invoke("HideEnemy",1.0f);		
		//アニメーション
		this.gameObject.GetComponent<TweenPosition>().enabled = true;
		// Rewinding before Play makes the tween start over each time this object is reused.
		this.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
		this.gameObject.GetComponent<TweenPosition>().Play();
	
	}

	//ゴールドの生成
	void InstanceGold(int goldType){
		GameObject instGold = Instantiate(Gold, enemyTarget.transform.position	,Gold.transform.rotation) as GameObject;
		// The coin gets the same sound controller before its rank is sent through SendMessage.
		instGold.GetComponent<GoldCoin>().soundController = this.soundController;
		//種類判定
		instGold.SendMessage("GetGolgType",goldType);
	}
	//エフェクトのインスタンス
	void DeafEffPlay(){
		Vector3 effPosition = enemyTarget.transform.position;
		if(bossDeadFlg){
			// Each boss effect is offset by up to two units on every axis so the burst spreads
			// out.
			float randomEffPos_x = Random.Range(-2.0f, 2.0f);
			float randomEffPos_y = Random.Range(-2.0f, 2.0f);
			float randomEffPos_z = Random.Range(-2.0f, 2.0f);
			effPosition = new Vector3(effPosition.x+ randomEffPos_x, effPosition.y + randomEffPos_y, effPosition.z+ randomEffPos_z);
		}
		Instantiate(deadEff, effPosition	,deadEff.transform.rotation);
		//SE再生
		soundController.SoundPlay(deadAudioNum);	
	}

	void HideEnemy(){
		gameObject.SetActive(false);

	}

	void AddGold(int goldNum){
		GlobalParam.haveGold += goldNum;
	}
}
