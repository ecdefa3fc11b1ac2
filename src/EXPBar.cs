/*
 * Awards experience and gold for real time elapsed, stored in PlayerPrefs as DateTime ticks under
 * "ExpAddTime", and animates the labels counting up to the global totals. Start snapshots the
 * totals and calls CheckAddExp to credit time passed since the last save. Update reruns it when
 * GlobalParam.expTimeCheckFlg is raised, and every five seconds outside DansionFlg it either
 * credits a gap longer than ten seconds or just refreshes the stored time. CheckAddExp turns
 * seconds into gains through CheckKillPar's rate and mission or floor base values, then saves
 * totals and timestamp together.
 */
using UnityEngine;
using System;
public class EXPBar : MonoBehaviour {


	private long tmpExp;
	public UILabel expText;
	private long tmpGold;
	public UILabel goldText;
	/// <summary>
	/// checkTime is the interval in seconds between timestamp checks; checkAddTime accumulates
	/// frame time toward it; oldTime holds the last saved time in ticks.
	/// </summary>
	float checkTime =5.0f;
	long oldTime;
	float checkAddTime = 0.0f;
	public GameObject debuglabel;
	// Use this for initialization
	void Start () {
		tmpExp = GlobalParam.HaveExp;
		tmpGold = GlobalParam.haveGold;
		//過去の時間と経験値量から追加の経験値間を計算
		CheckAddExp();
		expText.text = GlobalParam.HaveExp.ToString();
		goldText.text = GlobalParam.haveGold.ToString()+"G";
	}

	void HideDebugLavel(){
		debuglabel.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		//時間比較で経験値取得
		if(GlobalParam.expTimeCheckFlg){
			// debuglabel is hidden two seconds after the flagged recheck.
			Invoke("HideDebugLavel",2.0f);
			CheckAddExp();
			expText.text = GlobalParam.HaveExp.ToString();
			goldText.text = GlobalParam.haveGold.ToString()+"G";
			GlobalParam.expTimeCheckFlg = false;
		}
		//起動中は経験値取得処理
		if(!GlobalParam.DansionFlg){
			checkAddTime += Time.deltaTime;
			if(checkAddTime > checkTime){
				
				//オフライン時の場合があるので現在の時間取得
				if(PlayerPrefs.HasKey ("ExpAddTime")){
					string oldRealTime = PlayerPrefs.GetString ("ExpAddTime");
					oldTime = Convert.ToInt64(oldRealTime);
				}
				
				
				long nowTime =DateTime.Now.Ticks;
				// DateTime ticks are 100 ns, so dividing by 10,000,000 gives whole seconds.
				long deff =(nowTime-oldTime)/10000000;
				// Totals are saved on every check, even when nothing is credited.
				PlayerPrefs.SetString("HaveExp",GlobalParam.HaveExp.ToString());//保存
				PlayerPrefs.SetString("HaveGold",GlobalParam.haveGold.ToString());//保存
				//10秒以上間違いの場合
				if(deff >10){
					//経験値追加
					CheckAddExp();
				}else{//10秒以内は正しい計算
					//秒数のみ更新
					TimeSave();
				}
				// Reset so the next check comes five seconds later.
				checkAddTime = 0;
			}
		}
		
		//経験値の増加アニメーション
		if(tmpExp != GlobalParam.HaveExp){
			// Each frame the shown value moves by half the gap's order of magnitude, so it never
			// passes the target: a gap of 1,234 steps by 500, a gap of 7 by 1.
			long deff =GlobalParam.HaveExp-tmpExp;
			if(deff >= 0){
				if(deff < 10){
					tmpExp +=1;
				}else if(deff < 100){
					tmpExp +=5;
				}else if(deff < 1000){
					tmpExp +=50;
				}else if(deff < 10000){
					tmpExp +=500;
				}else if(deff < 100000){
					tmpExp +=5000;
				}else if(deff < 1000000){
					tmpExp +=50000;
				}else if(deff < 10000000){
					tmpExp +=500000;
				}else if(deff < 100000000){
					tmpExp +=5000000;
				}else if(deff < 1000000000){
					tmpExp +=50000000;
				}else if(deff < 10000000000){
					tmpExp +=500000000;
				}else if(deff < 100000000000){
					tmpExp +=5000000000;
				}else if(deff < 1000000000000){
					tmpExp +=50000000000;
				}else if(deff < 10000000000000){
					tmpExp +=500000000000;
				}else if(deff < 100000000000000){
					tmpExp +=5000000000000;
				}else{
					tmpExp +=50000000000000;
				}
			}else{
				// A drop, such as from spending, is shown at once rather than animated.
				tmpExp =GlobalParam.HaveExp;
			}
			expText.text = tmpExp.ToString();
		}
		
		if(tmpGold != GlobalParam.haveGold){
			// Gold counts the same way, but its step stops growing at 50,000 for gaps of 100,000
			// or more.
			long deff =GlobalParam.haveGold-tmpGold;
			if(deff < 0){
				tmpGold =GlobalParam.haveGold;
			}else if(deff < 10){
				tmpGold +=1;
			}else if(deff < 100){
				tmpGold +=5;
			}else if(deff < 1000){
				tmpGold +=50;
			}else if(deff < 10000){
				tmpGold +=500;
			}else if(deff < 100000){
				tmpGold +=5000;
			}else {
				tmpGold +=50000;
			}
			goldText.text = tmpGold.ToString()+"G";
		}
	}
	
	
	void CheckAddExp(){
		//オフライン時の場合があるので現在の時間取得
		if(PlayerPrefs.HasKey ("ExpAddTime")){
			string oldRealTime = PlayerPrefs.GetString ("ExpAddTime");
			oldTime = Convert.ToInt64(oldRealTime);
		}else{
			// With no saved time the clock starts now, so the first run credits nothing.
			oldTime = DateTime.Now.Ticks;
			PlayerPrefs.SetString("ExpAddTime",oldTime.ToString());//保存
		}

		//過去の終了時間と今の時間から計算
		long deff = (DateTime.Now.Ticks-oldTime)/10000000;
		// Time beyond 12 hours counts far less. 86,400 s becomes 43,200 + 43,200/2000 = 43,221.
		if(deff > 43200){
			long tmpDeff = deff - 43200;
			deff = 43200+(tmpDeff / (10*100*2));
		}
		long getBasisExpDeff;
		long getBasisGoldDeff;
		//ダンジョン用改修
		if(GlobalParam.SPDansionFlg){
			// Floor 0 gives 132 and an exp base of (132 + 17,424) × 132 / 70 = 33,105 in integer
			// math.
			long floor = 132+GlobalParam.SPDansionFloor*5;
			getBasisExpDeff =(floor+floor*floor)*floor/70;
			
			getBasisGoldDeff =15;
		}else{
			getBasisExpDeff = GameData.MissionData[GlobalParam.MissionID,2];
			getBasisGoldDeff = GameData.MissionData[GlobalParam.MissionID,5];
		}
		double killPar = CheckKillPar(deff);
		//経験値追加
		long getExpDeff =(long)(killPar * getBasisExpDeff*0.01f);
		long getGoldDeff = (long)(killPar *  getBasisGoldDeff*0.01f);
		Debug.Log(getExpDeff+"  GetExp Gold"+getGoldDeff);
		//減るときはResetする
		if(getExpDeff <0){
			getExpDeff = 0;
		}
		if(getGoldDeff <0){
			getGoldDeff = 0;
		}
		GlobalParam.HaveExp +=getExpDeff;
		GlobalParam.haveGold +=getGoldDeff;
		//経験値表示用
		tmpExp = GlobalParam.HaveExp;
		tmpGold = GlobalParam.haveGold;
		//時間更新
		oldTime = DateTime.Now.Ticks;
		//データ保存
		PlayerPrefs.SetString("ExpAddTime",oldTime.ToString());//保存
		PlayerPrefs.SetString("HaveExp",GlobalParam.HaveExp.ToString());//保存
		PlayerPrefs.SetString("HaveGold",GlobalParam.haveGold.ToString());//保存
		
		PlayerPrefs.Save();
	}
	//経験値追加
	double CheckKillPar(long deff){

		//クエストデフォルト値
		double guardMax;
		double guardMin;
		//ダンジョン用改修
		if(GlobalParam.SPDansionFlg){
			long floor = 132+GlobalParam.SPDansionFloor*5;
			// For floor 0 (132), guardMin is (8,712 + 660 + 4,000) / 2 = 6,686 in integer math,
			// and guardMax is about 22,744 × 1.2 ≈ 27,293.
			guardMin = (5*floor*floor/10+5*floor+4000)/2;
			guardMax = ((10)*floor*floor/10+(10)*floor+4000)*1.2f;
		}else{
			guardMax = GameData.MissionData[GlobalParam.MissionID,3];
			guardMin =GameData.MissionData[GlobalParam.MissionID,4];
		}
		double SPAllAttck =0;
		double SPAllDeff=0;
		// Attack is summed over the party; column 3 is divided by 100 as a percentage and later
		// averaged over partyNum.
		for(int i=0; i<GlobalParam.partyNum; i++){
			SPAllAttck +=GlobalParam.FixState[i,0];
			SPAllDeff +=GlobalParam.FixState[i,3]/100.0f;//耐久は%表示
		}
		//敵の防御が高いほどパーティーの開発スピードが上がるのは本来おかしいが
		//強敵の場合防御値が上がるので、その場合の処理
		SPAllDeff /= GlobalParam.partyNum;


		// This equals A³ / (A² + guardMin²), which nears the attack total A when A far exceeds
		// guardMin; A = 1,000 and guardMin = 1,000 give 500. It is floored at 1.
		long gageMin = (long)((SPAllAttck /(SPAllAttck*SPAllAttck+guardMin*guardMin))*(SPAllAttck*SPAllAttck));
		if(gageMin <1){
			gageMin = 1;
		}
		double killRapMin = gageMin/guardMax;
		//撃破確率
		if(killRapMin > GlobalParam.partyNum){
			// The ratio of that value to guardMax is capped at the party size.
			killRapMin = GlobalParam.partyNum;
		}

		//１秒あたりの取得EXP
		double killPar =deff/SPAllDeff*killRapMin;
		// The result is elapsed seconds divided by the averaged column-3 fraction, times the
		// capped ratio.
		return killPar;
	}
	
	/// <summary>
	/// Moves the saved time to now without crediting anything, so the short gap is discarded.
	/// </summary>
	void TimeSave(){
		oldTime = DateTime.Now.Ticks;
		//データ保存
		PlayerPrefs.SetString("ExpAddTime",oldTime.ToString());//保存
		PlayerPrefs.Save();
	}
}
