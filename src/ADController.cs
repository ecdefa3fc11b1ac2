/*
 * Runs the game's ad flow: at start it initialises the Google mobile ad plugin if needed, asks for
 * a banner, and counts calls to InterStatiol in PlayerPrefs so that an interstitial shows every
 * sixth time. The rewarded video follows a fixed order: ShowAdMovieButton opens the yes/no window,
 * StartAdMoviewButton hands playback to UnityAdsButton, and GetAdReword grants a boost. The
 * boost's start time is saved as ticks, and Start turns the boost off once three minutes have
 * passed. Most windows here set or clear the shared GlobalParam.windowOpenFlg, which keeps other
 * windows from opening.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class ADController : MonoBehaviour {

	/// <summary>
	/// Threshold for InterStatiol. It is set in Start before the first call; while it is still 0,
	/// every call would meet the threshold.
	/// </summary>
	private int maxAdAccoiunt;

	public string bannerPlacement = "banner";
	public string interStisalPlacement = "interstisyal";

	public bool testMode;

	public UnityAdsButton unityAdsButton;

	/// <summary>
	/// Blocks a second StartAdMoviewButton until AdMoviewClose clears it.
	/// </summary>
	private bool adMovierShow;

	public GameObject adMoviewYesNoWindow;

	public GameObject adMovieButton;

	public GameObject adMovieArrartWindow;

	public GameObject EXPBustText;

	public SoundController soundController;

	public GameObject getRewardWindow;

	void Start () {

		if(!GoogleMobileAd.IsInited)
		{
			GoogleMobileAd.Init();
		}

		
		if(Application.systemLanguage.ToString() != "Japanese"){
			maxAdAccoiunt = 6;
		}else{
			maxAdAccoiunt = 6;
		}
		
		// Both calls go through SendMessage on this same GameObject, so another component on it
		// must handle "StartBanner".
		ShowBanner();
		InterStatiol();

		if(PlayerPrefs.GetInt("GoldBust") == 1){
			string tickNum = PlayerPrefs.GetString("GoldBustTime");

			long tempTickNum = System.Convert.ToInt64(tickNum);
			// Ticks are 100 ns each, so dividing by 10,000,000 gives seconds and dividing by 60
			// gives whole minutes. For example, 179 s truncates to 2 minutes, so the boost stays
			// on until a full three minutes have passed. GetReword writes GoldBustTime before it
			// sets GoldBust to 1.
			long hensa = (System.DateTime.Now.Ticks - tempTickNum) / 10000000 / 60;

			if(hensa >= 3){
				PlayerPrefs.SetInt("GoldBust",0);
				EXPBustText.SetActive(false);
			}else{
				EXPBustText.SetActive(true);
			}
		}

	}


    public void HideBanner()
    {
        gameObject.SendMessage("HideBanners");
    }

    public void ShowBanner()
    {
        gameObject.SendMessage("StartBanner");
    }

	IEnumerator ShowBannerWhenReady(){
        while (!Advertisement.IsReady("banner"))
        {
            yield return new WaitForSeconds(0.5f);
        }

        Advertisement.Show(bannerPlacement);
    }

	public void InterStatiol(){
		int gameLoadAdCount = 0;

		if(PlayerPrefs.HasKey("ADCount")){
			gameLoadAdCount = PlayerPrefs.GetInt("ADCount");
			}

		gameLoadAdCount++;

		// The count starts at 0 when the key is missing. A stored 5 becomes 6, which shows the ad
		// and saves 0; a stored 2 is saved as 3.
		if(gameLoadAdCount >= maxAdAccoiunt){
			GoogleMobileAd.StartInterstitialAd();
			gameLoadAdCount = 0;
		}

		PlayerPrefs.SetInt("ADCount", gameLoadAdCount);
	}
	


	public void ShowAdMovieButton(){
		
		// Ignored while any other window has the shared flag set.
		if(!GlobalParam.windowOpenFlg){
			adMovieButton.SetActive(false);
			adMoviewYesNoWindow.SetActive(true);
			GlobalParam.windowOpenFlg = true;

			unityAdsButton.CancelHide();
			
		}

	}

	public void CloseAdMoviewWindow(){
		adMoviewYesNoWindow.SetActive(false);
		GlobalParam.windowOpenFlg = false;

	}

	public void StartAdMoviewButton(){
		if(!adMovierShow){
			adMoviewYesNoWindow.SetActive(false);

			unityAdsButton.ShowAd();
			adMovierShow = true;
		}
	}

	public void GetAdReword(){

		GetReword();

		System.DateTime nowData = System.DateTime.Now;
		// DateTime.ToString uses the device culture's format, so anything that reads this key back
		// must parse it in that format.
		PlayerPrefs.SetString("AdButtonTime", nowData.ToString());

	}

	/// <summary>
	/// Restarts the three-minute boost from now. It plays clip 27 and makes the boost label
	/// visible.
	/// </summary>
	void GetReword(){
		soundController.SoundPlay(27);
			getRewardWindow.SetActive(true);

		long tick = System.DateTime.Now.Ticks;
		PlayerPrefs.SetString("GoldBustTime", tick.ToString());
		PlayerPrefs.SetInt("GoldBust",1);

		getRewardWindow.SetActive(true);
		EXPBustText.SetActive(true);
	}

	public void CloseGetRewardWindow(){
		getRewardWindow.SetActive(false);
		GlobalParam.windowOpenFlg = false;
	}

	//ビデオが終わるまでは、広告の表示ボタンは押させない。
	public void AdMoviewClose(){
		// Allows StartAdMoviewButton to run again and hides the video button.
		adMovierShow = false;
		adMovieButton.SetActive(false);
	}

	void LoginAdFlgOff(){
		GlobalParam.windowOpenFlg = false;
	}

	/// <summary>
	/// Unlike the other windows, this one does not set windowOpenFlg; CloseArrartWindow still
	/// clears it.
	/// </summary>
	public void AdMovieLoadDeald(){
		adMovieArrartWindow.SetActive(true);
	}

	public void CloseArrartWindow(){
		adMovieArrartWindow.SetActive(false);
		GlobalParam.windowOpenFlg = false;
	}

}
