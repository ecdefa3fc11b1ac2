/*
 * One shop row. GetItemID fills the row's name, description, price and scaled sprite for an item
 * id. BuyItem takes the gold, then either adds one to the saved owned count or, for type-4 items,
 * adds EXP. It saves, tells ShopControoler to rebuild every row, and asks for the trader's reply.
 */
using UnityEngine;

public class ShopItemPlate : MonoBehaviour {

	public UILabel itemName;

	public UILabel itemText;

	public UISprite itemSprite;

	public UILabel price;

	public Font enFont;

	private int itemId;

	private int haveNum;

	private int needGold;

	public UIAtlas atlas;

	public void GetItemID(int _itemId){
		itemId = _itemId;

		// GetInt returns 0 for a missing key, so an item never owned gets the base price.
		haveNum = PlayerPrefs.GetInt("HaveItem" + itemId);

		if(GlobalParam.langage == GlobalParam.LANGAGE.JP){
			itemName.text = DropItemData.ItemNameJP[itemId];
		}else{
			itemName.trueTypeFont = enFont;
			itemName.text = DropItemData.ItemNameEn[itemId];
		}

		if(GlobalParam.langage == GlobalParam.LANGAGE.JP){
			itemText.text = DropItemData.ItemTextJP[itemId];
		}else{
			itemText.trueTypeFont = enFont;
			itemText.text = DropItemData.ItemTextEn[itemId];
		}


		// Price = (owned * 1.25 + 1) * base, truncated. For example, base 100 with 2 owned gives
		// 3.5 * 100 = 350; with none owned it gives 100.
		needGold = (int)((haveNum * 1.25f + 1f) * DropItemData.ItemState[itemId, 2]);
		price.text = needGold.ToString() + "G";

		string spriteName = string.Empty;
		float sizecon = 0;

		spriteName = "item_" + itemId.ToString();
		// The sprite is drawn at five times its atlas size.
		sizecon = 5;

		int height = atlas.GetSprite(spriteName).height;
		int width = atlas.GetSprite(spriteName).width;
		itemSprite.spriteName = spriteName;
		itemSprite.height = (int)(height * sizecon);
		itemSprite.width = (int)(width * sizecon);
	}

	public void BuyItem(){
		if(GlobalParam.haveGold >= needGold){
			GlobalParam.haveGold -= needGold;
			PlayerPrefs.SetString("HaveGold", GlobalParam.haveGold.ToString());
			// Type-4 items are not stored; their column-1 value goes to HaveExp, so their count
			// and price stay the same.
			if(DropItemData.ItemState[itemId,0] != 4){
				haveNum = haveNum + 1;
				PlayerPrefs.SetInt("HaveItem" + itemId, haveNum);
				GetState.ItemStateAdd();
			}else{
				GlobalParam.HaveExp += DropItemData.ItemState[itemId, 1];
				PlayerPrefs.SetString("HaveExp", GlobalParam.HaveExp.ToString());
			}

			// Makes ShopControoler.Update destroy and rebuild every row, including this one, so
			// the new counts and prices appear.
			GlobalParam.ShopReroadFlg = false;
			
			GameObject.FindWithTag("GameController").SendMessage("Maidoari");
			PlayerPrefs.Save();
		}else{
			price.gameObject.GetComponent<Animation>().Stop();
			price.gameObject.GetComponent<Animation>().Play();

			GameObject.FindWithTag("GameController").SendMessage("NotBuy");
		}
	}
}
