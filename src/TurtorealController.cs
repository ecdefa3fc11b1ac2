/*
 * Pages through tutorial images by swapping a UISprite name: "T" plus the page for Japanese, "TE"
 * plus the page otherwise. It shows Back, Next or the start button to match the page. ShowTexture
 * opens the view at a page, NextPage and BackPage step it, and GameStart closes it and counts
 * viewings. After four closings the "trutreal" key is saved, which stops the page animations.
 */
using UnityEngine;

public class TurtorealController : MonoBehaviour {

    public GameObject nextButton;
    public GameObject backButton;

    public GameObject texture;

    public GameObject GameStartButton;
    public GameObject buttonObj;

    public GameObject howtoplatButton;

    public GameObject TtyutorealPanel;

    public UISprite sprite;

    /// <summary>
    /// Page count per viewing, indexed by tyutorealShowCount; needs at least five entries, since
    /// that count sits at 4 once the tutorial is marked done.
    /// </summary>
    public int[] trutorealSize;
    private int trutorealCount;

    public UIButton stopButton;

    public GameObject BackSeet;

    int tyutorealShowCount = 0;

    void Start () 
    {
        if(PlayerPrefs.HasKey("trutreal"))
            tyutorealShowCount = 4;
	}
	
	public void NextPage()
    {
        trutorealCount++;

        if(GlobalParam.langage == GlobalParam.LANGAGE.JP)
        {
            texture.GetComponent<UISprite>().spriteName = "T" + trutorealCount;
            Debug.Log(GlobalParam.langage);
        }
        else
            texture.GetComponent<UISprite>().spriteName = "TE" + trutorealCount;

        if(!PlayerPrefs.HasKey("trutreal"))
            texture.GetComponent<Animation>().Play("NextAnimation");
        ShowButton();
    }

    public void BackPage()
    {
        trutorealCount--;

        if (GlobalParam.langage == GlobalParam.LANGAGE.JP)
            texture.GetComponent<UISprite>().spriteName = "T" + trutorealCount;
        else
            texture.GetComponent<UISprite>().spriteName = "TE" + trutorealCount;

        if (!PlayerPrefs.HasKey("trutreal"))
            texture.GetComponent<Animation>().Play("BackAnimation");

        ShowButton();
    }

    public void GameStart()
    {
        tyutorealShowCount++;
        texture.SetActive(false);

        buttonObj.SetActive(false);
        
        // The first four closings raise the count from 0 to 4; on the fourth the key is written,
        // and later runs start at 4.
        if (!PlayerPrefs.HasKey("trutreal") && tyutorealShowCount == 4)
        {
            PlayerPrefs.SetString("trutreal", "END");
            PlayerPrefs.Save();
        }

        if(PlayerPrefs.HasKey("trutreal"))
            tyutorealShowCount = 4;
    }

    private void ShowButton()
    {
        if (trutorealCount == 0)
        {
            backButton.SetActive(false);
        }
        else
        {
            backButton.SetActive(true);
        }

        // Example: trutorealSize[0] = 3 gives pages 0 to 2, so on page 2 Next hides and the start
        // button shows. The counter itself is not clamped; only these buttons keep it in range.
        if (trutorealCount == (trutorealSize[tyutorealShowCount]-1))
        {
            nextButton.SetActive(false);

            GameStartButton.SetActive(true);
        }
        else
        {
            nextButton.SetActive(true);

            GameStartButton.SetActive(false);
        }   
    }

    public void ShowTexture(int num)
    {
        texture.SetActive(true);

        buttonObj.SetActive(true);

        trutorealCount = num;

        if (GlobalParam.langage == GlobalParam.LANGAGE.JP)
            texture.GetComponent<UISprite>().spriteName = "T" + trutorealCount;
        else
            texture.GetComponent<UISprite>().spriteName = "TE" + trutorealCount;

        ShowButton();
    }
}
