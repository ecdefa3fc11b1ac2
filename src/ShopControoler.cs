/*
 * Controls the shop scene. Start sets the greeting, applies the saved sound setting and starts
 * this object's audio. Whenever GlobalParam.ShopReroadFlg is false (ShopItemPlate.BuyItem clears
 * it), Update rebuilds the list: it destroys the old plates, reloads owned counts, and creates one
 * ShopItemPlate for each eligible row. The plates call Maidoari or NotBuy by name to set the
 * trader's reply, which returns to a prompt after one second. CloseShop fades to black and loads
 * the "Main" scene.
 */
using UnityEngine;

public class ShopControoler : MonoBehaviour {

	public GameObject blackFade;

	public UILabel trarderText;

	private AudioListener lisner;

	public AudioSource mainCameraAudio;

	public GameObject mainCamera;

	private AudioSource audio;

	public GameObject returnButton;

	private bool arigatoFlg = false;

	public GameObject shopPlate;

	public GameObject Grid;

	public GameObject itemNoneObj;

	public UILabel haveGoldNum;

	/// <summary>
	/// Owned count for each item id, or -1 if that id was never saved.
	/// </summary>
	private int[] haveItemData;

	private bool buttonFlg;

	private float arigatoAddTime;

	private float arigatoTime = 1.0f;

	public AudioClip audioSoce;


	void Start () {
		haveItemData = new int[DropItemData.ItemState.GetLength(0)];

		blackFade.SetActive(true);

		if(GlobalParam.langage == GlobalParam.LANGAGE.JP){
			trarderText.text = "いらっしゃい";
		}else{
			trarderText.text = "Welcome!";
		}

		lisner = mainCamera.GetComponent<AudioListener>();
		audio = gameObject.GetComponent<AudioSource>();

		if(PlayerPrefs.HasKey("Sound")){
			if(PlayerPrefs.GetString("Sound") == "On"){
				GlobalParam.audioFlg = true;
				audio.mute = false;
				mainCameraAudio.mute = false;
			}else{
				GlobalParam.audioFlg = false;
				audio.mute = true;
				mainCameraAudio.mute = true;
				lisner.enabled = false;
			}
		}else{
			PlayerPrefs.SetString("Sound","On");
			GlobalParam.audioFlg = true;
			audio.mute = false;
			mainCameraAudio.mute = false;
			lisner.enabled = true;
		}

		audio.Play();
	}
	
	void Update () {
		if(arigatoFlg){
			arigatoAddTime += Time.deltaTime;

			if(arigatoAddTime > arigatoTime){
				if(GlobalParam.langage == GlobalParam.LANGAGE.JP){
					trarderText.text = "他にも何か買うかい？";
				}else{
					trarderText.text = "Continue shopping?";
				}

				arigatoAddTime = 0;
				arigatoFlg = false;
			}
		}

		// Old plates are removed first, and counts are reloaded before the rows are filtered
		// against them.
		if(!GlobalParam.ShopReroadFlg){
			IconDell();
			GetItemData();

			GenerateItem();
			GetState.GetPlayerState();

			haveGoldNum.text = GlobalParam.haveGold.ToString() +"G";

			GlobalParam.ShopReroadFlg = true;
		}

		// On Android, the back key quits the app.
		if(Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
       {
            Application.Quit();              
       }
	}

	void GenerateItem(){
		int itemCount = 0;
		int currentArea = 0;

		// The area stays 0 if it was never saved. A MissonCler value of 32 or more forces area 9,
		// but only when currentArea exists.
		if(PlayerPrefs.HasKey("currentArea")){
			currentArea = PlayerPrefs.GetInt("currentArea");

			if(PlayerPrefs.GetInt("MissonCler") >= 32){
				currentArea = 9;
			}
		}



		for(int i = 0; i < DropItemData.ShopItem.GetLength(0);i++){
			// Column 0 is the item id and column 1 the area that unlocks it. A row shows when its
			// unlock area is at most the current area and fewer than 9 are owned. For example, row
			// {3, 2} is hidden in area 1, and an unsaved item (-1) passes the count check.
			if(DropItemData.ShopItem[i,1] <= currentArea && haveItemData[DropItemData.ShopItem[i,0]] < 9){
				GameObject itemObj;
				itemObj = Instantiate(shopPlate,Grid.transform.position,shopPlate.transform.rotation) as GameObject;
				itemObj.transform.parent = Grid.transform;
				itemObj.transform.localScale = new Vector3(1,1,1);
				itemObj.GetComponent<ShopItemPlate>().GetItemID(DropItemData.ShopItem[i,0]);
				itemCount++;
			}
		}

		if(itemCount == 0){
			itemNoneObj.SetActive(true);
		}

		Grid.GetComponent<UIGrid>().enabled = true;
	}

	void GetItemData(){

		for(int i = 0; i < DropItemData.ItemState.GetLength(0);i++){
			if(PlayerPrefs.HasKey("HaveItem" + i)){
				haveItemData[i] = PlayerPrefs.GetInt("HaveItem" + i);
			}else{
				haveItemData[i] = -1;
			}
		}
	}


	void IconDell(){
		ShopItemPlate[] shopItemPlate = Grid.GetComponentsInChildren<ShopItemPlate>();
		foreach(ShopItemPlate shopitem in shopItemPlate){
			Destroy(shopitem.gameObject);
		}
	}

	public void CloseShop(){
		if(!buttonFlg){
			returnButton.GetComponent<Animation>().Play();
			blackFade.GetComponent<TweenAlpha>().ResetToBeginning();
			blackFade.GetComponent<TweenAlpha>().from = 0;
			blackFade.GetComponent<TweenAlpha>().to = 1f;
			blackFade.GetComponent<TweenAlpha>().Play();

			// buttonFlg makes further presses do nothing, so the scene change is scheduled only
			// once.
			Invoke("SeanChange",0.5f);
			buttonFlg = true;
		}
	}

	void SeanChange(){
		GlobalParam.nextStep = GlobalParam.STEP.TITLE;
		// Saves before loading "Main", with nextStep set to TITLE.
		PlayerPrefs.Save();
		Application.LoadLevel("Main");
	}

	/// <summary>
	/// ShopItemPlate calls this by name through the object tagged GameController. Resetting the
	/// timer gives each reply a full second even if an earlier reply is still showing.
	/// </summary>
	void Maidoari(){
		trarderText.gameObject.GetComponent<Animation>().Stop();
		trarderText.gameObject.GetComponent<Animation>().Play();
		
		audio.PlayOneShot(audioSoce);

		if(GlobalParam.langage == GlobalParam.LANGAGE.JP){
			trarderText.text = "ありがとよっ！";
		}else{
			trarderText.text = "Thank you as always!";
		}
		arigatoAddTime = 0;
		arigatoFlg = true;
	}

	void NotBuy(){

		if(GlobalParam.langage == GlobalParam.LANGAGE.JP){
			trarderText.text = "お金が足りないよ";
		}else{
			trarderText.text = "It's not enough money.";
		}
		// Shares the reply timer with Maidoari, so this message also turns back into the prompt
		// after one second.
		arigatoAddTime = 0;
		arigatoFlg = true;
	}
}
