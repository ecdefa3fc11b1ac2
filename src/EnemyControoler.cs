/*
 * Runs one enemy slot in battle: it loads an enemy's stats and scaled sprite, attacks a weighted
 * random living player on a timer, takes damage, and handles death, drops and boss follow-ups.
 * Update works the attack timer, lunge, shake and lagging HP bar only while GlobalParam.nowStep is
 * GAME, and finishes a pending skill during SKILLPLAY. ChoiceSprite has to run before the
 * animations, because it records enemyDefoltPos, the home position that every animation and
 * spawned object goes back to. State is shared through GlobalParam: enemyNum decides when the boss
 * appears, LivePlayerObj and LiveEnemyObj track who can act, and EnemyHPDamage and HaveExp collect
 * results.
 */
using UnityEngine;

public class EnemyControoler : MonoBehaviour {


	public UIAtlas atlas;

	public UISprite enemySprite;
	public UISlider enemyHP;

	/// <summary>
	/// Indexes the GameData tables. ID 84 is special-cased in several places: the special-dungeon
	/// formulas are skipped, Exp follows a cubic rule, and the EXP popup is recoloured.
	/// </summary>
	public int EnemyId=0;
	float AttackAddTime;
	/// <summary>
	/// Serves as both the lunge duration in seconds and the Lerp fraction used during the lunge.
	/// </summary>
	float effTime=0.15f;
	/// <summary>
	/// Delay between a non-final death and enemyChange bringing in the next enemy.
	/// </summary>
	float deadTime=0.01f;

	/// <summary>
	/// Captured only once, by ChoiceSprite through posCheckFlg; every shake, lunge, popup, chest
	/// and corpse uses this position.
	/// </summary>
	Vector3 enemyDefoltPos;
	/// <summary>
	/// Indexes GlobalParam.EnemyHPDamage and LiveEnemyObj, and is passed to SkillMaster.DoSkill and
	/// EnemySpriteShow.
	/// </summary>
	public int EnemyPosNum;

	public Color[] exAttackColorTop;
	public Color[] exAttackColorButtom;
	public Color[] exAttackColorEffect;

	public SoundController soundController;
	

	/// <summary>
	/// For this many seconds after a skill triggers, SkillCheck does not roll again.
	/// </summary>
	private float skillCoolDownTime=5;
	private float skillCoolDownAddTime;

	/// <summary>
	/// A ChangeState buff lasts this many seconds before Update zeroes upState.
	/// </summary>
	private float stateChangeTime=8;
	private float stateChangeAddTime;

	/// <summary>
	/// Seconds spent in SKILLPLAY before the skill actually runs.
	/// </summary>
	private float skillPlayTime=0.25f;
	private float skillPlayAddTime;

	private int skillAudio=24;
	private int deadAudioNum=18;


	// Use this for initialization
	void Start () {

		int mID;
		
		// The special dungeon always has 25 waves; a normal mission reads its wave count from
		// MissionData column 0.
		if(GlobalParam.SPDansionFlg){
			
			mID=25;
			
		}else{
			mID=GameData.MissionData[GlobalParam.MissionID, 0];
		}

		// The boss appears once enemyNum reaches the wave count. For example, mID 5 with enemyNum
		// 5 gives 6>5. Only the boss gets a sprite here in Start.
		if(GlobalParam.enemyNum+1>mID){
			
			GlobalParam.BossApperFlg=true;
			
			if(GlobalParam.SPDansionFlg){
				GlobalParam.SPDansionBossFlg=true;
				// Maps the floor to boss IDs 0 to 10; floor 23 gives 1. The demon king uses ID 11,
				// just past this range.
				int nowFloor=GlobalParam.SPDansionFloor%11;
				
				ChoiceSprite(nowFloor);
				
				
			}else{
				ChoiceSprite(GameData.MissionData[GlobalParam.MissionID, 1]);
			}
			
			// Enabling the tween plays the boss entrance.
			gameObject.GetComponent<TweenPosition>().enabled=true;
		}
		
	}
	
	
	public GameObject buttoleController;
	public BattleViewController battleViewController;


	// Update is called once per frame
	void Update () {


		if(GlobalParam.nowStep==GlobalParam.STEP.GAME){

				if(attakingFlg==false){
					AttackAddTime+=Time.deltaTime;
					// Speed is in seconds between attacks. While ComboCount lasts, the timer
					// restarts at Speed-0.1, so each extra attack follows about 0.1 s later. With
					// Speed 1.5 and ComboCount 2, two quick follow-ups come.
					if(AttackAddTime>Speed){
						if(ComboCount>0){

							AttackAddTime=Speed-0.1f;
							ComboCount--;

						}else{
							AttackAddTime=0;
						}

						AttackStartFlg=true;
					}
				}

				//連続攻撃
				if(AttackStartFlg==true && attakingFlg==false){
					// TargetChoise gives -1 when no player is alive; the pending attack is then
					// dropped rather than queued.
					int target=TargetChoise();
					if(target!=-1){
						// Lunge left by 0.08, keeping z; the later reset to enemyDefoltPos brings it
						// home.
						enemySprite.gameObject.transform.position=new Vector3(enemySprite.gameObject.transform.position.x-0.08f, enemySprite.gameObject.transform.position.y, enemySprite.gameObject.transform.position.z);
						attakingFlg=true;
						EnemyAttack(target);
					}else{
						AttackStartFlg=false;
					}

				//攻撃と早戻し実装
				}else if(attakingFlg==true && AttackStartFlg==true){
					effAddTime+=Time.deltaTime;

					// With effTime 0.15, each frame moves 15% of 0.08 (0.012) back to the right.
					// The hard reset to enemyDefoltPos after effTime seconds ends the motion
					// whatever the frame rate.
					float posX=Mathf.Lerp(enemySprite.gameObject.transform.position.x, enemySprite.gameObject.transform.position.x+0.08f, effTime);


					enemySprite.gameObject.transform.position=new Vector3(posX, enemySprite.gameObject.transform.position.y, enemySprite.gameObject.transform.position.z);

					if(effAddTime>effTime){
						
						attakingFlg=false;
						enemySprite.gameObject.transform.position=enemyDefoltPos;
						
						effAddTime=0;
						AttackStartFlg=false;
					}
				}

				if(shake_is_active){
					Shake_Enemy();
				}

				// EnemyLifeBar moves the displayed HP one step per frame until it matches HP.
				if(EnemyTmpHP!=HP){
					EnemyLifeBar();
				}

		}else if(GlobalParam.nowStep==GlobalParam.STEP.SKILLPLAY){
			if(skillAvtiveFlg==true){
				skillPlayAddTime+=Time.deltaTime;
				// Returns to GAME through nextStep and then runs the skill for this slot.
				if(skillPlayAddTime>skillPlayTime){
					skillPlayAddTime=0;
					
					GlobalParam.nextStep=GlobalParam.STEP.GAME;
					
					skillAvtiveFlg=false;
					
					SkillMaster.DoSkill(skillID, EnemyPosNum);

				}
			}
		
		}


		// Set by EnemyDead when more enemies remain; the next enemy arrives after deadTime.
		if(deadFlg==true){
			deadAddTime+=Time.deltaTime;
			if(deadAddTime>deadTime){
				enemyChange();
				deadAddTime=0;
				deadFlg=false;
			}
		}

		if(skillCoolDownFlg==true){
			skillCoolDownAddTime+=Time.deltaTime;
			if(skillCoolDownAddTime>skillCoolDownTime){
				skillCoolDownFlg=false;
				skillCoolDownAddTime=0;
			}
		}

		if(stateChangeFlg){
			stateChangeAddTime+=Time.deltaTime;
			if(stateChangeAddTime>stateChangeTime){
				// All upState entries clear together, so a later ChangeState, which resets the
				// timer, also prolongs earlier buffs.
				for(int i=0; i<upState.Length; i++){
					upState[i]=0;
				}
				stateChangeFlg=false;

				if(stateEffect!=null){
					Destroy(stateEffect);
				}

			}
		}


	}// Update

	/// <summary>
	/// Sets this slot up as enemy _enemyId. It records the home position once, replays the entrance
	/// for non-bosses, loads stats, picks and scales the atlas sprite, places the HP bar, and snaps
	/// the object home.
	/// </summary>
	void ChoiceSprite(int _enemyId){

		if(posCheckFlg==false){
			enemyDefoltPos=gameObject.transform.position;
			posCheckFlg=true;
		}

		int mID;
		
		if(GlobalParam.SPDansionFlg){
			
			mID=25;
			
		}else{
			mID=GameData.MissionData[GlobalParam.MissionID, 0];
		}

		if(GlobalParam.enemyNum+1<=mID){
			gameObject.GetComponent<TweenPosition>().ResetToBeginning();
			gameObject.GetComponent<TweenPosition>().Play();
		}

		EnemyId =_enemyId;
		
		GetEnemyData();

		AttackStartFlg=false;
		string s_id = "";

		// Special-dungeon enemies use prefixed names such as "SPMonster_3" or "SPMonsterBoss_3";
		// ID 84 and normal missions use the bare number.
		if(GlobalParam.SPDansionFlg && EnemyId!=84){
			
			if(GlobalParam.SPDansionBossFlg==true){
				s_id="SPMonsterBoss_"+EnemyId;
				
			}else{
				s_id="SPMonster_"+EnemyId;
			}
			
			
		}else{
			s_id = EnemyId.ToString();
		}

		int height = atlas.GetSprite(s_id).height;
		int width = atlas.GetSprite(s_id).width;
		
		//倍率
		int scale;
		// Bosses are drawn at 5x and others at 3x, so a 32x40 sprite becomes 160x200 for a boss.
		if(GlobalParam.enemyNum+1>mID){
			scale=5;
		}else{
			scale=3;
		}

		enemySprite.spriteName = s_id;
		enemySprite.height =height*scale;
		enemySprite.width =width*scale;

		// The HP bar height is read while regular enemies have a Top pivot; every enemy is
		// switched to Bottom afterwards.
		if(GlobalParam.BossApperFlg==false){
			enemySprite.pivot=UIWidget.Pivot.Top;
		}

		float hpPosY;

		// The bar is capped at y 0.95; otherwise it sits 0.02 above a regular enemy or 0.02 below
		// a boss.
		if(enemySprite.gameObject.transform.position.y>0.95f){
			hpPosY=0.95f;
		}else{

			if(GlobalParam.BossApperFlg==false){
				hpPosY=(enemySprite.gameObject.transform.position.y+0.02f);
			}else{
				hpPosY=(enemySprite.gameObject.transform.position.y-0.02f);
			}
		}
		


		enemyHP.gameObject.transform.position=new Vector3(enemyDefoltPos.x, hpPosY, enemyDefoltPos.z);

		enemySprite.pivot=UIWidget.Pivot.Bottom;
		enemySprite.spriteName = s_id;
		enemySprite.height =height*scale;
		enemySprite.width =width*scale;

		enemyHP.value=1.0f;

		// Cancels any leftover lunge or shake offset on the root object.
		gameObject.transform.position=enemyDefoltPos;
		
	}

	private void EnemyAttack(int target){

		// A triggered skill replaces the normal hit for this attack.
		bool skillFullEffectFlg=SkillCheck();
		
		if(skillFullEffectFlg==false){
			
			
			float nr=Random.Range(0.95f, 1.05f);

			double targetDEF=GlobalParam.FixState[target, (int)EnemyState.DEF]+GlobalParam.LivePlayerObj[target].GetComponent<PlayerControoler>().upState[(int)EnemyState.DEF];
			double myATK=ATK+upState[(int)EnemyState.ATK];

			
			// Damage works out to ATK³/(ATK²+DEF²)·nr. With ATK 100 and DEF 100 that is
			// 100/20000·10000 = 50, so 47 to 52 after the random factor, truncated to a long, with
			// a minimum of 1.
			long damage=(long)(myATK/(myATK*myATK+targetDEF*targetDEF+0.0)*(myATK*myATK+0.0)*nr+0.0);

			if(damage<1){
				damage=1;
			}
			
			//プレイヤにダメージをかける

			if(target>=0){
				buttoleController.GetComponent<BattleViewController>().ShowDamageEffect(target, effectId, damage, false);
				buttoleController.GetComponent<BattleController>().PlayerDamage(target, damage);
			}

		}
		
	}

	//恩恵つよつよスキル発動処理
	private bool SkillCheck(){

		// Rolls p from 0 to 9999 and triggers when SkillState column 3 exceeds it, so 2500 means a
		// 25% chance. No roll happens during cooldown or when skillID is -1.
		bool skillCheckFlg=false;
		int p=UnityEngine.Random.Range(0, 10000);

		int effectiveness=0;

		if(skillCoolDownFlg==false && skillID!=-1){
			effectiveness=effectiveness+PlayerData.SkillState[skillID, 3];
		
			if(effectiveness>p){
			
				skillCheckFlg=true;

				//クールダウンチェック
				skillCoolDownFlg=true;
				
				

				//カットインを表示する
				if(GlobalParam.windowOpenFlg==false){
					cutInPlate.SetActive(true);
					float defPos;
					defPos=enemyHP.transform.position.y-0.06f;
					cutInPlate.transform.position=new Vector3(enemyDefoltPos.x, defPos, enemyDefoltPos.z);
					
				
					
					GlobalParam.nextStep=GlobalParam.STEP.SKILLPLAY;
					
					skillAvtiveFlg=true;
				
					if(GlobalParam.langage==GlobalParam.LANGAGE.JP){
						cutInPlate.GetComponentInChildren<UILabel>().text=PlayerData.SkillNameJp[skillID];
					}else{
						cutInPlate.GetComponentInChildren<UILabel>().text=PlayerData.SkillNameEn[skillID];
					}
					// The cut-in hides after 1 second.
					Invoke("HideCutInPlate", 1);
				}
				
				
				// Type 5 skills bring the next attack forward to about 0.1 s from now.
				if(PlayerData.SkillState[skillID, 0]==5){
					//恩恵スキルのクリティカル攻撃
					AttackAddTime=Speed-0.1f;
				}


				soundController.SoundPlay(skillAudio);
				
			}
		}

		return skillCheckFlg;
	}

	void HideCutInPlate(){
		cutInPlate.SetActive(false);
	}

	/// <summary>
	/// Fills ATK, DEF, HPMax, Exp, Speed, effectId, dropPar and skillID from one of three sources,
	/// then resets HP and the bar. The order matters: the ID-84 Exp override comes before GoldBust,
	/// so the override is multiplied too.
	/// </summary>
	private void GetEnemyData(){

		if(GlobalParam.SPDansionFlg && EnemyId!=84){

			// Scaling input. At floor 0, p=132, so ATK base = (5·17424/10 + 660 + 4000)/2 = 6686
			// in integer math, and HP base = (17424+1320+4000)·1.2 ≈ 27292, before the table
			// factor.
			long p=GlobalParam.SPDansionFloor*5+132;

			if(GlobalParam.SPDansionBossFlg){
				
				ATK=(long)(((5*(p)*(p)/10+5*(p)+4000)/2)*GameData.bossStatsType[EnemyId, 0]*1.1f);
				DEF=(long)(((5*(p)*(p)/10+5*(p)+4000)/2)*GameData.bossStatsType[EnemyId, 1]*1.1f);
				HPMax=(long)(((10*(p)*(p)/10+10*(p)+4000)*1.2f)*GameData.bossStatsType[EnemyId, 2]);
				Exp=(long)(((p)+(p)*(p))*(p)/75*GameData.bossStatsType[EnemyId, 3]*(1+GlobalParam.expUp/100.0f));
				// Table speed is in hundredths of a second: 150 becomes 1.5.
				Speed=GameData.bossStatsType[EnemyId, 4]/100.0f;
				effectId=(int)GameData.bossStatsType[EnemyId, 5];
				
				// 10000 always passes DropCheck, because its roll never exceeds 9999.
				dropPar=10000;
				skillID=47+EnemyId;
				
			}else{
				ATK=(long)(((5*(p)*(p)/10+5*(p)+4000)/2)*GameData.enemyStatsType[EnemyId, 0]);
				DEF=(long)(((5*(p)*(p)/10+5*(p)+4000)/2)*GameData.enemyStatsType[EnemyId, 1]);
				HPMax=(long)(((10*(p)*(p)/10+10*(p)+4000)*1.2f)*GameData.enemyStatsType[EnemyId, 2]);
				Exp=(long)(((p)+(p)*(p))*(p)/75*GameData.enemyStatsType[EnemyId, 3]*(1+GlobalParam.expUp/100.0f));
				Speed=GameData.enemyStatsType[EnemyId, 4]/100.0f;
				effectId=(int)GameData.enemyStatsType[EnemyId, 5];
				
				// 200 of 10000 is about a 2% base drop chance, before dropParUp and the dungeon
				// doubling.
				dropPar=200+GlobalParam.dropParUp;
				skillID=-1;
			}
		}else{
			ATK=GameData.enemyParam[ EnemyId,0];
			DEF=GameData.enemyParam[ EnemyId,1];
			HPMax=GameData.enemyParam[ EnemyId,2];
			Exp=(int)((GameData.enemyParam[ EnemyId,5])*(1+GlobalParam.expUp/100.0f));
			Speed=GameData.enemyParam[ EnemyId,3]/100.0f;
			effectId=GameData.enemyParam[ EnemyId,7];

			dropPar=GameData.enemyParam[ EnemyId,9]+GlobalParam.dropParUp;
			skillID=GameData.enemyParam[ EnemyId,10];
		}
		
		HP=HPMax;
		EnemyTmpHP=HPMax;
		enemyHP.value=1.0f;
		
		// Clears this slot's damage record for the new enemy.
		GlobalParam.EnemyHPDamage[EnemyPosNum]=0;
		
		//ゴブリンマスターの経験値は命の源ダンションと同じようにする
		if(EnemyId==84){
			if(GlobalParam.SPDansionFlg){
				// A cubic rule: mission 2 on floor 0 gives 3³·20 = 540.
				Exp=(long)(GlobalParam.MissionID+1+GlobalParam.SPDansionFloor)*(GlobalParam.MissionID+1+GlobalParam.SPDansionFloor)*(GlobalParam.MissionID+1+GlobalParam.SPDansionFloor)*20;
			}else{
				Exp=(long)(GlobalParam.MissionID+1)*(GlobalParam.MissionID+1)*(GlobalParam.MissionID+1)*20;
			}
		}
		
		if(PlayerPrefs.GetInt("GoldBust")==1){
			Exp=Exp*5;
		}
		
		if(GlobalParam.DansionFlg){
			
			dropPar=dropPar*2;
		}
		
	}

	
	//ダメージエフェクト
	float shakeTime=0;
	float angel;
	/// <summary>
	/// Each frame adds one radian to angel and shifts x by -cos(angel)·drag. Drag fades as 0.025 -
	/// t/10, so at 0.1 s it is 0.015. The offsets build up on the current position, and the shake
	/// ends after 0.2 s with a snap home.
	/// </summary>
	void Shake_Enemy(){
		if(shake_is_active){

			float shotTm=0.2f;

			shakeTime+=Time.deltaTime;
			
			
			angel++;
			
			
			float cosA=Mathf.Cos(angel);
			
			float drag;
			
			drag=0.025f-shakeTime/10.0f;
			
			if(drag<0){
				drag=0.001f;
			}

			enemySprite.gameObject.transform.position=new Vector3(enemySprite.gameObject.transform.position.x+cosA*drag*(-1), enemySprite.gameObject.transform.position.y, enemySprite.gameObject.transform.position.z);
			
			
			if(shakeTime>shotTm){
				shake_is_active=false;
				// The next shake starts at angle 0 after its first increment.
				angel=-1;
				enemySprite.gameObject.transform.position=enemyDefoltPos;
				shakeTime=0;
			}
		}
	}


	/// <summary>
	/// Weighted random pick among living players, with weights 100, 50, 130, 100 and 50 for slots 0
	/// to 4. The first pass sums the weights and the second returns the first slot whose running
	/// total exceeds n. With everyone alive the total is 430, and n=120 picks slot 1 (100, then
	/// 150). With nobody alive no slot matches and -1 is returned.
	/// </summary>
	private int TargetChoise(){

		int ret=-1;

		int tTmp=0;
		
		for(int i=0; i<GlobalParam.LivePlayerObj.Length; i++){
			
			if(GlobalParam.LivePlayerObj[i]){
				switch (i){
				case 0:
					tTmp+=100;
					break;
				case 1:
					tTmp+=50;
					break;
				case 2:
					tTmp+=130;
					break;
				case 3:
					tTmp+=100;
					break;
				case 4:
					tTmp+=50;
					break;
				}
			}
		}
		
		int n=UnityEngine.Random.Range(0, tTmp);
		
		int tTmpb=0;
		
		for(int i=0; i<GlobalParam.LivePlayerObj.Length; i++){
			
			switch (i) {
			case 0:
				if(GlobalParam.LivePlayerObj[i]){
					tTmpb+=100;
					if(tTmpb>n){
						ret=0;
					}
				}
				break;
			case 1:
				if(GlobalParam.LivePlayerObj[i]){
					tTmpb+=50;
					if(tTmpb>n){
						ret=1;
					}
				}
				break;
			case 2:
				if(GlobalParam.LivePlayerObj[i]){
					tTmpb+=130;
					if(tTmpb>n){
						ret=2;
					}
				}
				break;
			case 3:
				if(GlobalParam.LivePlayerObj[i]){
					tTmpb+=100;
					if(tTmpb>n){
						ret=3;
					}
				}
				break;
			case 4:
				if(GlobalParam.LivePlayerObj[i]){
					tTmpb+=50;
					if(tTmpb>n){
						ret=4;
					}
				}
				break;
			}
			
			if(ret!=-1){
				break;
			}
		}

		return ret;
	}



	void Damage(long damage){
		// EnemyHPDamage holds the total damage taken so far (HPMax-HP), not this hit alone.
		HP-=damage;

		//ダメージ演算
		GlobalParam.EnemyHPDamage[EnemyPosNum]=HPMax-HP;
		
		shake_is_active=true;
		
		if(HP<=0){
			EnemyDead();
		}
	}


	/// <summary>
	/// Buff amounts indexed by EnemyState and added on top of ATK or DEF. EnemyAttack reads the ATK
	/// entry here and the DEF entry on the player.
	/// </summary>
	public int[] upState=new int[3];

	/// <summary>
	/// Adds a percentage of the base stat, so ATK 200 with _upPoint 30 adds 60. Any index other
	/// than ATK uses DEF as the base.
	/// </summary>
	public void ChangeState(int _upPoint, int upStateNum){
		int stateUp;
		
		if(upStateNum==(int)EnemyState.ATK){
			stateUp=(int)(ATK*(_upPoint/100.0f));
		}else{
			stateUp=(int)(DEF*(_upPoint/100.0f));
		}
		
		upState[upStateNum]+=stateUp;

		stateChangeAddTime=0;
		stateChangeFlg=true;
	}


	//プレイヤーで取れるであろう経験値
	long Exp;

	/// <summary>
	/// Credits Exp and, in a dungeon, counts the kill and computes the enemies left (mID, otherwise
	/// 5). If fewer remain than min(partyNum+1, 4), the slot is retired; otherwise deadFlg
	/// schedules enemyChange. For example, 25 waves, enemyNum 23 and partyNum 3 give 2&lt;4, so the
	/// slot retires.
	/// </summary>
	void EnemyDead(){

		GlobalParam.HaveExp+=Exp;

		shake_is_active=false;

		//敵が全て０になるのを答える
		int mID;
		
		mID=5;
		
		if(GlobalParam.DansionFlg){
			GlobalParam.enemyNum+=1;
			
			if(GlobalParam.SPDansionFlg){
				
				mID=25-GlobalParam.enemyNum;
				
			}else{
				mID=GameData.MissionData[GlobalParam.MissionID, 0]-GlobalParam.enemyNum;
				
			}
			
			buttoleController.GetComponent<BattleViewController>().nowEnemyCount=mID;
			
		}



		// Lets any active buff expire on the next frame it is counted.
		stateChangeAddTime=stateChangeTime;
				
		ComboCount=0;

		int numCheck=GlobalParam.partyNum+1;
		if(numCheck>=5){
			numCheck=4;
		}

		if(mID<numCheck){
			
			//敵のデータ消去
			
			GlobalParam.LiveEnemyObj[EnemyPosNum]=null;
			
			gameObject.SetActive(false);
			enemyHP.gameObject.SetActive(false);
			
			cutInPlate.SetActive(false);
			
			deadEnemyTexture.SetActive(true);
			deadEnemyTexture.SendMessage("ChoiceSprite", EnemyId);
			deadEnemyTexture.transform.position=enemyDefoltPos;
			
			GameObject expPopup = GameObject.Instantiate(ExpText, enemyDefoltPos, gameObject.transform.rotation) as GameObject;

			if(EnemyId==84){
				//ゴブリンマスター専用演出
				expPopup.GetComponent<UILabel>().color=extraColor;
			}

			expPopup.transform.parent = this.UIPanel.transform;
			expPopup.transform.localScale = new Vector3(1, 1, 1); // こうしないと見た目のスケールが 0 になります。
			
			expPopup.SendMessage("GetExpShow", Exp);
			
			
			// 敵全滅なら次へのグラフを設定する
			
			if(GlobalParam.BossApperFlg){
				
				// Killing a special-dungeon boss gives a 1-in-10 chance (val 0 of 0–9) to summon
				// the demon king. Killing the demon king ends that run, marks the last drop and
				// steps the floor back by one.
				if(GlobalParam.SPDansionBossFlg){
					
					if(GlobalParam.demonKingFlg==true){
						GlobalParam.demonKingFlg=false;
						GlobalParam.LastDropFlg=true; //一応ドロップの終わり目をだす
						
						GlobalParam.SPDansionFloor--; //２周目
						
					}else{
						int val = UnityEngine.Random.Range(0, 10);
						
						if(val==0){
							GlobalParam.demonKingFlg=true;
						}
					}
				}
				
				GlobalParam.nextStep=GlobalParam.STEP.GAMECLEAR;
				
				if(GlobalParam.demonKingFlg==true){
					// The object is reused for the demon king after 6 seconds; meanwhile its
					// sprite is hidden and enemy slot 4 is empty.
					Invoke ("DemonKingAppered", 6f);
					gameObject.GetComponent<UISprite>().enabled=false;
				
					GlobalParam.LiveEnemyObj[4]=null;



				}else{
					GlobalParam.BossApperFlg=false;

					GlobalParam.demonKingFlg=false;

					Destroy(this.gameObject);
				}
			}
			
		}else{
			
			deadFlg=true;
			
		}
		
		if(stateEffect!=null){
			Destroy(stateEffect);
		}

		// Every death rolls for a drop, including ones that lead to a respawn.
		DropCheck();
		
		soundController.SoundPlay(deadAudioNum);
		

		// Clears the flag so a death during a lunge cannot leave the attack state stuck.
		attakingFlg=false;
		
	}
	
	/// <summary>
	/// Shows the demon king as boss ID 11. Because SPDansionBossFlg is still set, ChoiceSprite uses
	/// the "SPMonsterBoss_" name. AttackAddTime -1 adds a one-second grace before the first attack,
	/// and the object registers as LiveEnemyObj[4].
	/// </summary>
	void DemonKingAppered(){

		//ポジション
		gameObject.GetComponent<TweenPosition>().ResetToBeginning();
		gameObject.GetComponent<TweenPosition>().Play();

		enemyHP.gameObject.SetActive(true);

		gameObject.SetActive(true);

		gameObject.GetComponent<UISprite>().enabled=true;
		ChoiceSprite(11);

		AttackAddTime=-1;

		GlobalParam.LiveEnemyObj[4]=gameObject;

	}
	
	public GameObject TorejarBox;
	/// <summary>
	/// Rolls 0 to 9999 and drops when dropPar is at least the roll, so 400 gives 401 in 10000. The
	/// chest spawns at home, under the same parent, drawn one depth above the enemy, and is wired
	/// to the view and sound controllers before GetDropID.
	/// </summary>
	private void DropCheck(){
		
		int checkNum=UnityEngine.Random.Range(0, 10000);

		
		if(dropPar>=checkNum){
			//宝箱を出現させる。
			
			GameObject TreObj= GameObject.Instantiate(TorejarBox, enemyDefoltPos, TorejarBox.transform.rotation) as GameObject;
			
			TreObj.transform.parent = gameObject.transform.parent;


					
			TreObj.transform.localScale = new Vector3(1,1,1); // こうしないと見た目のスケールが 0 になります。
			
			TreObj.GetComponent<UISprite>().depth=gameObject.GetComponent<UISprite>().depth+1;

			TreObj.GetComponent<TorejyarBox>().battleViewController=battleViewController;
			TreObj.GetComponent<TorejyarBox>().soundController=soundController;
			
			TreObj.SendMessage("GetDropID");
		}
	}


	/// <summary>
	/// Moves the displayed HP toward HP with a step sized to the gap. A gap of 1–9 steps by 1,
	/// 10–99 by 5, 100–999 by 50, and so on up to 500000000. Each step is smaller than the gap, so
	/// it never passes HP; a gap of 250 goes 200, 150, 100, 50, then by 5s.
	/// </summary>
	private void EnemyLifeBar(){

		long lifeMoveTmp=(long)(EnemyTmpHP-HP);

		if(lifeMoveTmp>0){//下がった時
			
			if(lifeMoveTmp<10){
				EnemyTmpHP-=1;
				
			}else if(lifeMoveTmp<100){
				EnemyTmpHP-=5;
				
			}else if(lifeMoveTmp<1000){
				EnemyTmpHP-=50;
				
			}else if(lifeMoveTmp<10000){
				EnemyTmpHP-=500;
				
			}else if(lifeMoveTmp<100000){
				EnemyTmpHP-=5000;
				
			}else if(lifeMoveTmp<1000000){
				EnemyTmpHP-=50000;
				
			}else if(lifeMoveTmp<10000000){
				EnemyTmpHP-=500000;
				
			}else if(lifeMoveTmp<100000000){
				EnemyTmpHP-=5000000;
				
			}else if(lifeMoveTmp<1000000000){
				EnemyTmpHP-=50000000;
				
			}else{
				EnemyTmpHP-=500000000;
			}
		}else if(lifeMoveTmp<0){//逆
			
			if(lifeMoveTmp>-10){
				EnemyTmpHP+=1;
				
			}else if(lifeMoveTmp>-100){
				EnemyTmpHP+=5;
				
			}else if(lifeMoveTmp>-1000){
				EnemyTmpHP+=50;
				
			}else if(lifeMoveTmp>-10000){
				EnemyTmpHP+=500;
				
			}else if(lifeMoveTmp>-100000){
				EnemyTmpHP+=5000;
				
			}else if(lifeMoveTmp>-1000000){
				EnemyTmpHP+=50000;
				
			}else if(lifeMoveTmp>-10000000){
				EnemyTmpHP+=500000;
				
			}else if(lifeMoveTmp>-100000000){
				EnemyTmpHP+=5000000;
				
			}else if(lifeMoveTmp>-1000000000){
				EnemyTmpHP+=50000000;
				
			}else{
				EnemyTmpHP+=500000000;
			}
		}
		
		if(EnemyTmpHP>HPMax){
			EnemyTmpHP=HPMax;
		}
		
		// EnemyTmpHP is a double, so this is floating division rather than integer division.
		enemyHP.value=(float)(EnemyTmpHP/HPMax);
	}
	
	
	/// <summary>
	/// Shows the corpse sprite and EXP popup at home, then asks BattleController to show a new
	/// enemy in this slot.
	/// </summary>
	void enemyChange(){

		deadEnemyTexture.SetActive(true);
		deadEnemyTexture.SendMessage("ChoiceSprite", EnemyId);
		deadEnemyTexture.transform.position=enemyDefoltPos;
		
		GameObject expPopup = GameObject.Instantiate(ExpText, enemyDefoltPos, gameObject.transform.rotation) as GameObject;

		if(EnemyId==84){
			//ゴブリンマスター専用演出
			expPopup.GetComponent<UILabel>().color=extraColor;
		}

		expPopup.transform.parent = this.UIPanel.transform;
		expPopup.transform.localScale = new Vector3(1, 1, 1); // こうしないと見た目のスケールが 0 になります。

		expPopup.SendMessage("GetExpShow", Exp);


		buttoleController.GetComponent<BattleController>().EnemySpriteShow(EnemyPosNum);

	}
	public GameObject ExpText;

	public GameObject deadEnemyTexture;
	public GameObject UIPanel;
	
	/// <summary>
	/// Extra quick attacks still pending; reset to 0 on death.
	/// </summary>
	public int ComboCount;
	public GameObject stateEffect;



	float effAddTime;
	bool shake_is_active;

	/// <summary>
	/// Displayed HP, which trails HP for the animated bar.
	/// </summary>
	double EnemyTmpHP;
	
	private bool deadFlg=false;
	private float deadAddTime;
	
	private bool attakingFlg=false;
	private bool AttackStartFlg;
	
	
	//ステータスを上げるやつの時間変数
	private bool stateChangeFlg=false;
	
	//スキル発動時間
	private bool skillCoolDownFlg=false;

	private bool posCheckFlg=false;


	//enemy total status
	public long ATK;//攻撃力
	public long DEF;//守備力
	public long HP;
	public long HPMax;

	//敵のスピード
	float Speed;
	
	int effectId;
	/// <summary>
	/// Drop chance out of 10000.
	/// </summary>
	int dropPar;
	
	/// <summary>
	/// -1 means this enemy has no skill.
	/// </summary>
	int skillID;
	public GameObject cutInPlate;
	bool skillAvtiveFlg=false;



	private int weekPoint;
	
	public Color extraColor;




}
