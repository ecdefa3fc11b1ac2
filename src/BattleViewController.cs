using UnityEngine;

/// <summary>
/// Battle effects: damage and heal numbers with their effect, buff effects on a target, the
/// dungeon's remaining enemy count and the item plate.
/// </summary>
public class BattleViewController : MonoBehaviour {

	public int nowEnemyCount;
	public UILabel enemyCountLabel;

	public GameObject damageText;
	public GameObject effect;
	public GameObject stateEffect;
	public GameObject UIPanel;

	public GetItemPlate getItemPlate;

	void Start(){
		enemyCountLabel.gameObject.SetActive(GlobalParam.DansionFlg);
		if(GlobalParam.SPDansionFlg){
			nowEnemyCount = 25;
		}else{
			nowEnemyCount = GameData.MissionData[GlobalParam.MissionID, 0];
		}
	}

	void Update(){
		enemyCountLabel.text = nowEnemyCount.ToString();
	}

	public void ShowDamageEffect(int target, int effectId, long amount, bool enemyFlg){
		ShowEffect(target, effectId, amount, enemyFlg, Color.white);
	}

	public void ShowHealEffect(int target, int effectId, long amount, bool enemyFlg){
		ShowEffect(target, effectId, amount, enemyFlg, new Color(0.3f, 1f, 0.3f, 1f));
	}

	// An amount of -1 shows the effect without a number.
	void ShowEffect(int target, int effectId, long amount, bool enemyFlg, Color color){
		GameObject targetObj = enemyFlg ? GlobalParam.LiveEnemyObj[target] : GlobalParam.LivePlayerObj[target];
		if(targetObj == null){
			return;
		}

		GameObject eff = Instantiate(effect, targetObj.transform.position, effect.transform.rotation) as GameObject;
		eff.transform.parent = UIPanel.transform;
		eff.GetComponent<UISprite>().spriteName = "Effect_" + effectId;

		if(amount != -1){
			GameObject text = Instantiate(damageText, targetObj.transform.position, damageText.transform.rotation) as GameObject;
			text.transform.parent = UIPanel.transform;
			text.GetComponent<UILabel>().text = amount.ToString();
			text.GetComponent<UILabel>().color = color;
		}
	}

	// The new buff effect replaces the target's last one; the target removes it when its buffs end.
	public void ShowStateEffect(int target, int effectId, bool playerFlg){
		GameObject targetObj = playerFlg ? GlobalParam.LivePlayerObj[target] : GlobalParam.LiveEnemyObj[target];

		GameObject eff = Instantiate(stateEffect, targetObj.transform.position, stateEffect.transform.rotation) as GameObject;
		eff.transform.parent = targetObj.transform;
		eff.GetComponent<UISprite>().spriteName = "State_" + effectId;

		if(playerFlg){
			PlayerControoler player = targetObj.GetComponent<PlayerControoler>();
			if(player.stateEffect != null){
				Destroy(player.stateEffect);
			}
			player.stateEffect = eff;
		}else{
			EnemyControoler enemy = targetObj.GetComponent<EnemyControoler>();
			if(enemy.stateEffect != null){
				Destroy(enemy.stateEffect);
			}
			enemy.stateEffect = eff;
		}
	}
}
