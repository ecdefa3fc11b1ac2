/*
 * Character status screen. Opening it hides the sound button, the effect camera and the button
 * bar, and sends HideBanner to the admob object; closing restores them. Update redraws the plates
 * whenever PlayerStateWindowShowFlg is set. Five level-up buttons and five skill buttons pass
 * fixed indices 0 to 4 to the plates or to the skill detail window. While the skill window is
 * open, level-ups, other skill windows and closing the screen are all ignored. Tutorial step 2
 * shows a hand, and the first level-up button moves the tutorial to step 3.
 */
using UnityEngine;

public class PlayerStateWindow : MonoBehaviour {

	//キャラクターのIDを持っておき、(0 ~ 2) + ( ID * 3)
	public UILabel[] skillNameLabel;

	/// <summary>
	/// Parallel to skillNameLabel, one entry per skill slot.
	/// </summary>
	public UILabel[] skillDetealTextLabel;

	public GameObject skillDetealWindow;

	public GameObject[] PlayerPlate;

	public GameObject tyutorealHand;

	private bool SkillWindowOpenFlg;

	public SoundController soundController;

	public GameObject soundButton;
	public GameObject admob;

	public Font enFont;

	private int playerID;

	public GameObject[] skillButton;

	void Start () {

		// Activates only the first partyNum plates; PlayerPlate needs at least that many entries.
		for(int i = 0; i < GlobalParam.partyNum;i ++){
			PlayerPlate[i].SetActive(true);
		}

		if(GlobalParam.tyutrealNum == 2){
			tyutorealHand.SetActive(true);
		}

	}
	
	/// <summary>
	/// プレイヤーステイトのフラッグがたったら
	/// </summary>
	void Update () {
		// The flag is used once: it is set by a plate's LevelUP or by PlayerStateWindowOpen, and
		// cleared after all plates are redrawn.
		if(GlobalParam.PlayerStateWindowShowFlg){
			for(int i = 0; i < GlobalParam.partyNum;i ++){
				PlayerPlate[i].SendMessage("PlayerPlateShow");
			}
			GlobalParam.PlayerStateWindowShowFlg =false;
		}
	}

	public void OpenSkillDetealWindow1(){
		// Only the first character's button is blocked during the tutorial step.
		if(GlobalParam.nowStep != GlobalParam.STEP.TURTREAL &&!SkillWindowOpenFlg){
			playerID = 0;
			SkillWindowOpenFlg = true;
			OpenSkillDetealWindow ();
		}
	}

	public void OpenSkillDetealWindow2(){
		if(!SkillWindowOpenFlg){
			playerID = 1;
			SkillWindowOpenFlg = true;
			OpenSkillDetealWindow ();
		}
	}

	public void OpenSkillDetealWindow3(){
		if(!SkillWindowOpenFlg){
			playerID = 2;
			SkillWindowOpenFlg = true;
			OpenSkillDetealWindow ();
		}
	}

	public void OpenSkillDetealWindow4(){
		if(!SkillWindowOpenFlg){
			playerID = 3;
			SkillWindowOpenFlg = true;
			OpenSkillDetealWindow ();
		}
	}

	public void OpenSkillDetealWindow5(){
		if(!SkillWindowOpenFlg){
			playerID = 4;
			SkillWindowOpenFlg = true;
			OpenSkillDetealWindow ();
		}
	}

	void OpenSkillDetealWindow(){

		skillDetealWindow.GetComponent<TweenScale>().ResetToBeginning();
		skillDetealWindow.GetComponent<TweenScale>().enabled = true;
		skillDetealWindow.SetActive(true);

		skillButton[playerID].GetComponent<Animation>().Play();

		soundController.SoundPlay(16);

		int needSword = 0;
		// Each slot is first given its locked text and then overwritten if unlocked; a slot is
		// unlocked when playerSkillState is greater than the slot index. For example, playerID 1,
		// slot 2 uses skill index 5 and needs a skill state of 3 or more. The level shown is the
		// stored unlock level plus one, matching the plates.
		for(int i = 0; i < skillNameLabel.Length; i++){

			if(GlobalParam.langage == GlobalParam.LANGAGE.JP){
				skillNameLabel[i].text = "まだ覚えていない";
				skillDetealTextLabel[i].text =  "Lv" + (PlayerData.PlayerGetSkillLevel[playerID, i] + 1) + "で習得";
			}else{
				// In English, a locked slot still shows the skill's real name; only the Japanese
				// text hides it.
				needSword = playerID * 3 + i;
				skillNameLabel[i].trueTypeFont = enFont;
				skillNameLabel[i].text = PlayerData.SkillNameEn[needSword];
				skillDetealTextLabel[i].trueTypeFont = enFont;
				skillDetealTextLabel[i].text = "This skill is unlocked at level " + (PlayerData.PlayerGetSkillLevel[playerID,i] + 1);
			}


			if(GlobalParam.playerSkillState[playerID] > i){
				needSword = playerID * 3 + i;


				if(GlobalParam.langage == GlobalParam.LANGAGE.JP){
					skillNameLabel[i].text = PlayerData.SkillNameJp[needSword];
					skillDetealTextLabel[i].text = PlayerData.SkillTextJp[needSword];
				}else{
					skillNameLabel[i].text = PlayerData.SkillNameEn[needSword];
					skillDetealTextLabel[i].text = PlayerData.SkillTextEn[needSword];

				}
			}
		}
	}

	public void SkillWindowClose(){
		skillDetealWindow.SetActive(false);
		SkillWindowOpenFlg = false;
	}


	public void LevelUPButton1(){
		if(GlobalParam.nowStep != GlobalParam.STEP.TURTREAL){
			if(!SkillWindowOpenFlg){
				CheckLevelUp(0);
			}
			// The tutorial moves on even if the open skill window blocked the level-up itself.
			if(GlobalParam.tyutrealNum == 2){
				tyutorealHand.SetActive(false);
				GlobalParam.tyutrealNum ++;
			}
		}
	}

	public void LevelUPButton2(){
		if(!SkillWindowOpenFlg){
			CheckLevelUp(1);
		}
	}

	public void LevelUPButton3(){
		if(!SkillWindowOpenFlg){
			CheckLevelUp(2);
		}

	}

	public void LevelUPButton4(){
		if(!SkillWindowOpenFlg){
			CheckLevelUp(3);
		}
	}

	public void LevelUPButton5(){
		if(!SkillWindowOpenFlg){
			CheckLevelUp(4);
		}
	}

	void CheckLevelUp(int _playerID){

		// SendMessage calls the plate's private LevelUP by name.
		PlayerPlate[_playerID].SendMessage("LevelUP");
	}

	public GameObject effectCamera;

	public GameObject ButtonWindow;

	public GameObject PlayerStatePlanel;

	public void PlayerStateWindowOpen(){

		if(GlobalParam.nowStep != GlobalParam.STEP.TURTREAL){
			soundButton.SetActive(false);
			// SendMessage to the admob object by method name; a component there must handle
			// "HideBanner" (and "ShowBanner" on close).
			admob.SendMessage("HideBanner");
			GlobalParam.windowOpenFlg = true;
			effectCamera.SetActive(false);
			ButtonWindow.SetActive(false);
			PlayerStatePlanel.SetActive(true);
			GlobalParam.PlayerStateWindowShowFlg = true;
		}
	}

	public void PlayerStateWindowClose(){

		if(GlobalParam.nowStep != GlobalParam.STEP.TURTREAL){

			// Closing is refused while the skill window is open, so that window must be closed
			// first.
			if(!SkillWindowOpenFlg){
				soundButton.SetActive(true);
				admob.SendMessage("ShowBanner");
				GlobalParam.windowOpenFlg = false;
				// The effect camera comes back only if effects have not been turned off.
				if(!GlobalParam.effectOffFlg){
					effectCamera.SetActive(true);
				}
				ButtonWindow.SetActive(true);
				PlayerStatePlanel.SetActive(false);
				GlobalParam.PlayerStateWindowShowFlg = false;
			}
		}
	}

}
