using UnityEngine;

/// <summary>
/// Treasure box left by a defeated enemy: grants gold or an item and shows it on the item plate.
/// </summary>
public class TorejyarBox : MonoBehaviour {

	public BattleViewController battleViewController;
	public SoundController soundController;

	private int getAudio = 25;

	void GetDropID(){
		// 10000 is gold; half the boxes hold an item instead. The last item is the shop's EXP item
		// and does not drop.
		int itemID = 10000;
		bool changeGoldFlg = false;
		if(Random.Range(0, 2) == 0){
			itemID = Random.Range(0, DropItemData.ItemState.GetLength(0) - 1);
			int haveNum = PlayerPrefs.GetInt("HaveItem" + itemID);
			// Nine copies at most; another one is sold for its price.
			if(haveNum < 9){
				PlayerPrefs.SetInt("HaveItem" + itemID, haveNum + 1);
				GetState.ItemStateAdd();
			}else{
				GlobalParam.haveGold += DropItemData.ItemState[itemID, 2];
				changeGoldFlg = true;
			}
		}

		soundController.SoundPlay(getAudio);
		battleViewController.getItemPlate.gameObject.SetActive(true);
		battleViewController.getItemPlate.GetITemId(itemID, changeGoldFlg);
	}
}
