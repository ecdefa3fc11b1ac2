using UnityEngine;

/// <summary>
/// A party member's skill cut-in: the skill's name, hidden again after a second.
/// </summary>
public class CutInPlate : MonoBehaviour {

	public void ShowCutIn(int skillID){
		if(GlobalParam.langage == GlobalParam.LANGAGE.JP){
			GetComponentInChildren<UILabel>().text = PlayerData.SkillNameJp[skillID];
		}else{
			GetComponentInChildren<UILabel>().text = PlayerData.SkillNameEn[skillID];
		}
		Invoke("HideCutInPlate", 1);
	}

	void HideCutInPlate(){
		gameObject.SetActive(false);
	}
}
