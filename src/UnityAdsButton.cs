/*
 * Manages a rewarded video ad placement. Start initializes the ads service when needed and,
 * outside the dungeon once TyutorealNum reaches 9, polls every second to decide whether the ad
 * button shows. A shown button is hidden again 20 seconds later, which also stops the polling.
 * Watching to the end calls ADController's reward; skipping or failure calls its other handler,
 * and either way the close handler follows. The same poll also expires a gold boost after three
 * minutes.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;

public class UnityAdsButton : MonoBehaviour
{

    public ADController aDController;
    public GameObject adMovieButton;
    public SoundController soundControler;

    public string placementId = "rewardedVideo";
    private string gameId = "YOUR_UNITY_ADS_GAME_ID";

    private bool gameOverAdFlg;

    void Start()
    {
        
        if (!Advertisement.IsReady(placementId))
        {
            if (Advertisement.isSupported)
            {
                Advertisement.Initialize(gameId, true);
            }
        }

        adMovieButton.SetActive(false);
        // Starting by name is needed so HideButton's StopCoroutine by name can stop it;
        // tyutorealController saves TyutorealNum 9 at its final step.
        if (!GlobalParam.DansionFlg && PlayerPrefs.GetInt("TyutorealNum") >= 9)
            StartCoroutine("CheckAdButtonCrutin");
    }

    public void ShowAd()
    {
        var options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show(placementId, options);
    }

    private void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");

            // Reward the user for watching the ad to completion.
            aDController.GetAdReword();

        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");

            // Do not reward the user for skipping the ad.
            aDController.AdMovieLoadDeald();

        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
            aDController.AdMovieLoadDeald();
        }

        // Runs for every result, after the reward or failure call.
        aDController.AdMoviewClose();
    }

    private IEnumerator CheckAdButtonCrutin()
    {
        while (true)
        {
            CheckAdButton();
            yield return new WaitForSeconds(1.0f);
        }
    }

    public void CancelHide()
    {
        CancelInvoke("HideButton");
    }

    private void CheckAdButton()
    {
        gameOverAdFlg = false;
        if (PlayerPrefs.HasKey("AdButtonTime"))
        {
            string tmpTime = PlayerPrefs.GetString("AdButtonTime");

            System.DateTime dt = System.DateTime.Parse(tmpTime);

            System.TimeSpan time = System.DateTime.Now - dt;

            // The cast drops seconds, so 6 min 59 s counts as 6 and the button stays hidden; at
            // least 7 whole minutes are needed.
            if ((int)time.TotalMinutes > 6)
            {
                if (Advertisement.IsReady(placementId))
                {
                    adMovieButton.SetActive(true);
                    // HideButton also stops this polling, so the button appears once per polling
                    // run unless CancelHide cancels the pending calls.
                    Invoke("HideButton", 20.0f);
                }
                else
                {
                    adMovieButton.SetActive(false);
                }
            }
            else
            {
                adMovieButton.SetActive(false);
            }
        }
        else
        {
            if (Advertisement.IsReady(placementId))
            {
                adMovieButton.SetActive(true);
                Invoke("HideButton", 20.0f);
            }
            else
            {
                adMovieButton.SetActive(false);
            }
        }

        if (PlayerPrefs.GetInt("GoldBust") == 1)
        {
            string EXPTime = PlayerPrefs.GetString("GoldBustTime");
            // GoldBustTime holds a tick count as text; Convert.ToInt64 throws on non-numeric text.
            long tmpEXPTimeRecover = System.Convert.ToInt64(EXPTime);

            // Ticks are 100 ns, so dividing by 10,000,000 gives seconds and by 60 whole minutes:
            // 1,800,000,000 elapsed ticks is 3 minutes.
            long crirentTime = (System.DateTime.Now.Ticks - tmpEXPTimeRecover) / 10000000 / 60;

            if (crirentTime >= 3)
            {
                PlayerPrefs.SetInt("GoldBust", 0);
                aDController.EXPBustText.SetActive(false);
            }
        }
    }

    private void HideButton()
    {
        adMovieButton.SetActive(false);
        StopCoroutine("CheckAdButtonCrutin");
    }

    //ダンジョンのやられた時のみに呼び出して、そのとき広告の用意が出来ていたらtrueを返します
    public bool CheckGameOverAdButton()
    {
        bool retFlag = false;

        if (PlayerPrefs.HasKey("GameOverAdButtonTime"))
        {
            string tmpTime = PlayerPrefs.GetString("GameOverAdButtonTime");

            System.DateTime dt = System.DateTime.Parse(tmpTime);

            System.TimeSpan time = System.DateTime.Now - dt;

            //20分もしくは1時間経っていたら
            if ((int)time.TotalMinutes > 20 || time.TotalHours >= 1)
            {
                if (Advertisement.IsReady(placementId))
                {
                    retFlag = true;
                }
            }
        }
        else
        {
            if (Advertisement.IsReady(placementId))
            {
                retFlag = true;
            }
        }

        return retFlag;
    }
}
