using UnityEngine;

public class LeaderBoardController : MonoBehaviour
{
    public string decideLabel;
    public string cancelLabel;
    public string closeLabel;
    public string rederBordID;

    private string tmpTime;

    private string postTextJp = "放置して世界を救うRPG【放置クエスト】 現在無限ダンジョン ";
    private string postTextEn = "The RPG where you save the world by ignoring it! [Automatic RPG] Floor ";
    private string postHushJP = " #放置クエスト ";
    private string postHushEN = " #AutomaticRPG ";

    private string postURL = "https://game-info.example/";

    private string postURLEn = "https://game-info.example/en/";

    private string androidMoreGameURL = "https://moregames.example/android";
    private string iOSMoreGameURL = "https://moregames.example/ios";

    void Start()
    {
        if (PlayerPrefs.HasKey("Sinin"))
        {
#if !UNITY_EDITOR
            GoogleSignIn();
#endif
        }
    }

    public void ShowRanking()
    {
#if !UNITY_EDITOR
        if (!GlobalParam.singInFlg)
        {
            GoogleSignIn();
        }
        else if (GlobalParam.singInFlg)
        {
            Social.ShowLeaderboardUI();
        }
#endif
    }

    public void ShowRankingMode()
    {
#if !UNITY_EDITOR
        if (!GlobalParam.singInFlg)
        {
            GoogleSignIn();
        }
        else if (GlobalParam.singInFlg)
        {
            Social.ShowLeaderboardUI();
        }
#endif
    }

    private void ScorePost()
    {
        if (GlobalParam.singInFlg)
        {
            Social.ReportScore(GlobalParam.SPDansionFloor, rederBordID, (bool success) =>
            {
                if (success)
                {
                }
            });
        }
    }

    private void GoogleSignIn()
    {
#if !UNITY_EDITOR
        Social.localUser.Authenticate((bool success) =>
        {

            if (success)
            {
                if (!PlayerPrefs.HasKey("Sinin"))
                {
                    PlayerPrefs.SetInt("Sinin", 1);
                    PlayerPrefs.Save();
                }

                GlobalParam.singInFlg = true;

                if (PlayerPrefs.HasKey("SPDansionFloor"))
                {
                    Social.ReportScore(PlayerPrefs.GetInt("SPDansionFloor"), rederBordID, (bool success2) =>
                    {
                        if (success)
                        {
                        }
                    });
                }
            }
            else if (Application.systemLanguage.ToString() == "Japanese")
            {
            }
        });
#endif
    }

    public void MoreGame()
    {
#if UNITY_IOS
        Application.OpenURL(iOSMoreGameURL);
#else
        Application.OpenURL(androidMoreGameURL);
#endif
    }

    public void PostLine()
    {
        string postText = string.Empty;

        if (GlobalParam.langage == GlobalParam.LANGAGE.JP)
        {
            postText = postTextJp + GlobalParam.SPDansionFloor + "階層" + postHushJP;
        }
        else
        {
            postText = postTextEn + GlobalParam.SPDansionFloor + postHushEN;
        }
        Application.OpenURL("https://line.me/R/msg/text/?" + System.Uri.EscapeDataString(postText + PostURL()));
    }

    public void PostTwitter()
    {
        string postText = string.Empty;

        if (GlobalParam.langage == GlobalParam.LANGAGE.JP)
        {
            postText = postTextJp + GlobalParam.SPDansionFloor + "階層" + postHushJP;
        }
        else
        {
            postText = postTextEn + GlobalParam.SPDansionFloor + postHushEN;
        }
        Application.OpenURL("https://twitter.com/intent/tweet?text=" + System.Uri.EscapeDataString(postText) + "&url=" + System.Uri.EscapeDataString(PostURL()));
    }

    string PostURL()
    {
        if (GlobalParam.langage == GlobalParam.LANGAGE.JP)
        {
            return postURL;
        }
        return postURLEn;
    }
}
