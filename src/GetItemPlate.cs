/*
 * Shows a notification plate for a picked-up item or gold. GetITemId fills the text and icon,
 * plays the in animation and starts the timer. Update plays the out animation after InTime and
 * deactivates the plate hideTime later. A new call restarts the whole sequence.
 */
using UnityEngine;

public class GetItemPlate : MonoBehaviour {

	float InTime=1f;
	float hideTime=1f;
	
	bool inFlg;
	float InAddTime;
	
	bool outFlg;
	float hideAddTime;
	// Update is called once per frame
	void Update () {
	
		if(inFlg){
			InAddTime+=Time.deltaTime;
			
			if(InAddTime>InTime){
				PlateOut();

				inFlg=false;
				outFlg=true;

			}

		}
		
		if(outFlg){
			hideAddTime+=Time.deltaTime;

			if(hideAddTime>hideTime){

				gameObject.SetActive(false);
			}
		}
	}


	public UILabel text;
	public UISprite itemIcon;
	public UIAtlas atlas;

	public void GetITemId(int itemID, bool changeGoldFlg){
		// 10000 stands for gold rather than an item. Gold is (MissionID+1)·12, so mission 4 gives
		// 60G, added at once.
		if(itemID==10000){
			int plusGold=(GlobalParam.MissionID+1)*12;
			text.text=plusGold+"G";
			GlobalParam.haveGold+=plusGold;

			string s_id = "Icon_coin";

			itemIcon.spriteName=s_id;
			
			
			
		}else{

			if(GlobalParam.langage==GlobalParam.LANGAGE.JP){

				// Only the shown text mentions the sale price from ItemState column 2; no gold is
				// added here.
				if(changeGoldFlg==true){
					text.text=DropItemData.ItemNameJP[itemID]+"  "+DropItemData.ItemState[itemID,2]+"Gで売却";
				}else{
					text.text=DropItemData.ItemNameJP[itemID];
				}
				
			}else{

				if(changeGoldFlg==true){
					text.text=DropItemData.ItemNameEn[itemID]+"  Sold for "+DropItemData.ItemState[itemID,2]+"G";
				}else{
					text.text=DropItemData.ItemNameEn[itemID];
				}
			}
			

			string s_id = string.Empty;
			float scale = 0;
			s_id = "item_"+itemID;
			// Item icons are scaled 2.75x, so a 32-pixel icon becomes 88.
			scale=2.75f;

			#region spriteを取り出す
			int height = atlas.GetSprite(s_id).height;
			int width = atlas.GetSprite(s_id).width;


			#endregion
			
			
			itemIcon.spriteName = s_id;
			itemIcon.height =(int)(height*scale);
			itemIcon.width =(int)(width*scale);

		}
		
		// Stopping first lets a repeated call restart the in animation.
		gameObject.GetComponent<Animation>().Stop();
		gameObject.GetComponent<Animation>().Play("ItemPlateInAnimation");

		inFlg=true;
		outFlg=false;
		hideAddTime=0;
		
		InAddTime=0;
		
		

	}

	void PlateOut(){
		gameObject.GetComponent<Animation>().Play("ItemPlateOutAnimation");

	}
}
