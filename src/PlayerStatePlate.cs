/*
 * Status plate for one character, picked by playerID. PlayerStateWindow reaches the plate's
 * private methods by name through SendMessage: PlayerPlateShow fills the labels, and LevelUP
 * spends GlobalParam.HaveExp to raise the level, saves, plays effects and asks for a redraw.
 * Levels are stored zero-based and shown plus one. Update hides the level-up text 0.5 s after it
 * appears.
 */
using UnityEngine;

public class PlayerStatePlate : MonoBehaviour {

	public int playerID;

	public UILabel[] label;

	public UISprite playerSplite;

	public GameObject LevelUPObj;

	public GameObject getNewSkillText;

	private float showLevelUPTextAddTime;

	private float showLevelUPTextTime = 0.5f;

	public SoundController soundControoler;

	public GameObject LevelUPButton;

	private int levelUPAudio = 17;

	/// <summary>
	/// LVアップのテキスト管理
	/// </summary>
	void Update(){
		if(LevelUPObj.activeSelf){
			showLevelUPTextAddTime += Time.deltaTime;

			if(showLevelUPTextAddTime > showLevelUPTextTime){
				LevelUPObj.SetActive(false);
			}
		}
	}

	/// <summary>
	/// プレイヤーステイトプレートの表示
	/// 各プレイヤーのステイトが見れる。
	/// </summary>
	void PlayerPlateShow(){

		// The EXP cost for stored level L is ((L+1) + L*L) * L * 2.5 * PlayerState[id,4] + 5,
		// truncated to long. For L=2 with a factor of 1: (3+4)*2*2.5+5 = 40. For L=0 the cost is
		// always 5. LevelUP repeats this formula, so the two copies must match.
		long needExp = (long)(((GlobalParam.PlayerLV[playerID] + 1) + (GlobalParam.PlayerLV[playerID] * GlobalParam.PlayerLV[playerID]) / 1f) * GlobalParam.PlayerLV[playerID] * 2.5f * PlayerData.PlayerState[playerID,4] + 5f);

		playerSplite.spriteName ="player_" + playerID.ToString();

		if(GlobalParam.langage == GlobalParam.LANGAGE.JP){
			label[0].text = PlayerData.PlayerNameJP[playerID].ToString();
			label[1].text = "Lv." + (GlobalParam.PlayerLV[playerID] + 1).ToString();
		}else{
			label[0].text = PlayerData.PlayerNameEn[playerID].ToString();
			label[1].text = "Lvl." + (GlobalParam.PlayerLV[playerID] + 1).ToString();

		}

		label[2].text = needExp.ToString();
		label[3].text = GlobalParam.FixState[playerID,0].ToString();
		// Each even label shows the total stat, and the odd label after it shows the bonus as
		// FixState minus playerState, for stat columns 0 to 2.
		label[4].text = "(+" + (GlobalParam.FixState[playerID,0] -  GlobalParam.playerState[playerID,0]).ToString() + ")";
		label[5].text = GlobalParam.FixState[playerID, 1].ToString();
		label[6].text = "(+" + (GlobalParam.FixState[playerID, 1] -  GlobalParam.playerState[playerID, 1]).ToString() + ")";
		label[7].text = GlobalParam.FixState[playerID, 2].ToString();
		label[8].text = "(+" + (GlobalParam.FixState[playerID, 2] -  GlobalParam.playerState[playerID, 2]).ToString() + ")";
	}

	/// <summary>
	/// レベルアップ＋0の関数
	/// exp足りていれば、現在の所持経験値から、レベルアップに必要な経験値を引き、残った所持経験値を保存し
	/// レベルアップさせる。
	/// </summary>
	void LevelUP(){

		long needExp = (long)(((GlobalParam.PlayerLV[playerID] + 1) + (GlobalParam.PlayerLV[playerID] * GlobalParam.PlayerLV[playerID]) / 1f) * GlobalParam.PlayerLV[playerID] * 2.5f * PlayerData.PlayerState[playerID,4] + 5f);

		// When EXP is short, the cost label's animation is stopped and replayed so it restarts
		// from the beginning.
		if(GlobalParam.HaveExp >= needExp){
			GlobalParam.HaveExp -= needExp;

			soundControoler.SoundPlay(levelUPAudio);
			GlobalParam.PlayerLV[playerID] ++;
			// Caps the stored level at 45554; at the cap, L*L is 2,075,166,916, which still fits
			// in an int.
			if(GlobalParam.PlayerLV[playerID] >= 45554){
				GlobalParam.PlayerLV[playerID] = 45554;
			}
			GetState.SavePlayerState();
			PlayerPrefs.Save();
			LevelUPButton.GetComponent<Animation>().Play();
			LevelUPObj.SetActive(true);
			LevelUPObj.GetComponent<TweenScale>().ResetToBeginning();
			LevelUPObj.GetComponent<TweenScale>().Play();
			showLevelUPTextAddTime = 0;
			// CheckAddSkill runs before GetState.GetPlayerState, so it compares against the skill
			// count held before that call.
			CheckAddSkill();
			GetState.GetPlayerState();
			// On its next Update, PlayerStateWindow sends PlayerPlateShow to every plate, which
			// refreshes the new cost and stats.
			GlobalParam.PlayerStateWindowShowFlg = true;
			if(GlobalParam.LivePlayerObj[playerID] != null){
				GlobalParam.LivePlayerObj[playerID].SendMessage("GetPlayerData");
			}

		}else{
			label[2].gameObject.GetComponent<Animation>().Stop();
			label[2].gameObject.GetComponent<Animation>().Play();
		}
	}

	void CheckAddSkill(){
		//スキルを覚えるか
		int skillNum = 0;
		// Counts how many unlock levels in this character's row the stored level has reached. For
		// example, thresholds 0, 9, 19 at stored level 10 give 2.
		for(int i = 0;i < PlayerData.PlayerGetSkillLevel.GetLength(1);i++){
			if(GlobalParam.PlayerLV[playerID] >= PlayerData.PlayerGetSkillLevel[playerID,i]){
				skillNum ++;
			}
		}

		// Shows the new-skill text for 0.8 s, then HideSkillAddWindow hides it.
		if(GlobalParam.playerSkillState[playerID] < skillNum){
			getNewSkillText.SetActive(true);
			Invoke ("HideSkillAddWindow",0.8f);
		}
	}

	void HideSkillAddWindow(){
		getNewSkillText.SetActive(false);
	}
}
