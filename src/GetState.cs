using UnityEngine;

/// <summary>
/// Party stats: the saved levels, the stats at those levels, owned items and learned skills.
/// </summary>
public static class GetState {

	public static void GetPlayerState(){
		for(int i = 0; i < GlobalParam.partyNum; i++){
			int lv = PlayerPrefs.GetInt("PlayerLV" + i);
			GlobalParam.PlayerLV[i] = lv;
			// ATK, DEF and HP grow as base * (L+1) * (L+10) / 10 at 0-based level L; the interval stays.
			for(int j = 0; j < 3; j++){
				GlobalParam.playerState[i, j] = (long)(PlayerData.PlayerState[i, j] * (lv + 1) * (lv + 10) / 10);
			}
			GlobalParam.playerState[i, 3] = (long)PlayerData.PlayerState[i, 3];

			int skillNum = 0;
			for(int j = 0; j < PlayerData.PlayerGetSkillLevel.GetLength(1); j++){
				if(lv >= PlayerData.PlayerGetSkillLevel[i, j]){
					skillNum++;
				}
			}
			GlobalParam.playerSkillState[i] = skillNum;
		}
		ItemStateAdd();
	}

	/// <summary>
	/// FixState is playerState plus every owned ATK, DEF or HP item, for each member.
	/// </summary>
	public static void ItemStateAdd(){
		for(int i = 0; i < GlobalParam.partyNum; i++){
			for(int j = 0; j < 4; j++){
				GlobalParam.FixState[i, j] = GlobalParam.playerState[i, j];
			}
			for(int id = 0; id < DropItemData.ItemState.GetLength(0); id++){
				int type = DropItemData.ItemState[id, 0];
				if(type <= 2){
					GlobalParam.FixState[i, type] += (long)DropItemData.ItemState[id, 1] * PlayerPrefs.GetInt("HaveItem" + id);
				}
			}
		}
	}

	public static void SavePlayerState(){
		for(int i = 0; i < GlobalParam.partyNum; i++){
			PlayerPrefs.SetInt("PlayerLV" + i, GlobalParam.PlayerLV[i]);
		}
	}
}
