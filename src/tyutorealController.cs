/*
 * Runs a ten-step tutorial whose current step is GlobalParam.tyutrealNum, an index into matching
 * Japanese and English title and text arrays. Update compares it with tmpNum each frame; on a
 * change it pops up the window for the new step and sets the next step to TURTREAL.
 * TyutorealButton then either advances an information step in place, or closes the window, shows a
 * hand object or unlocks a button, saves progress as TyutorealNum and returns to GAME. Some steps
 * advance from game state instead: Update watches experience, the first party member's level and
 * the mission.
 */
using UnityEngine;

public class tyutorealController : MonoBehaviour
{
    public UILabel titleLabel;
    public UILabel textLabel;
    public GameObject tyutorealWindow;

    public GameObject[] hand;

    public Font enFont;

    /// <summary>
    /// Starts one below the saved step in Start so the first Update sees a change and shows the
    /// window.
    /// </summary>
    int tmpNum = -1;

    float waitAddTime;

    float waitTime = 0.5f;

    /// <summary>
    /// Debounce for TyutorealButton: cleared on each accepted press and set again only after
    /// waitTime seconds with no step change, so a double tap cannot skip two pages.
    /// </summary>
    bool buttonEnableFlg;

    /// <summary>
    /// The four arrays have ten entries each, indexed by step; tyutrealNum must be 0 to 9 whenever
    /// the window is shown.
    /// </summary>
    string[] titleJp = new string[]
    {
      "このゲームについて",
      "手動攻撃について",
      "レベルを上げよう1",
      "レベルを上げよう2",
      "さらにレベルを上げよう",
      "ボスに挑戦しよう",
      "ボス戦について",
      "エリアの解放について",
      "マップ移動について",
      "最後に"
    };

    string[] textJp = new string[]
    {
      "\nこのゲームは放置していても\nゲームが進む放置系RPGです\n\n勇者たちは基本的に\n自動で攻撃しますので\n放置しておくだけで\n敵を倒してくれます",
      "\n勇者だけは攻撃ボタンを\n押すとすぐに攻撃します\n\n試しに攻撃ボタンを\n連打してみてください",
      "\n戦闘で得た経験値を使って\n勇者たちのレベルを\n上げることができます\n\nさっそく編成画面から\n勇者のレベルを上げて\nみましょう",
      "\n勇者のレベルが上がりました！\n\nこのように\n敵を倒して経験値を稼ぎ\n勇者たちをどんどん\nレベルアップさせましょう",
      "\n次はこのエリアの\nボスに挑戦してみましょう\n\n今のレベルでは\nボスに負けてしまいます\n\nレベルを4まで\n上げてみてください",
      "\n十分強くなったので\nボスに挑戦してみましょう\n\nボスに挑戦するには\nボスボタンを押してください",
      "\nボス戦ではアタックボタンで\n勇者を攻撃させたり\nレベルアップすることは\nできません\n\n彼らの勝利を信じて\nひたすら見守ってください",
      "ボス撃破\nおめでとうございます！\n\nこのようにボスを倒すと\n次のエリアに\n進めるようになります\n\nどんどんボスを倒して\n魔王のいる魔王城を\n目指しましょう！",
      "\nマップボタンを押せば\n一度クリアしたエリアに\n戻ったり、ショップへ移動する\nことができます\n\nショップでは戦闘で獲得した\nゴールドを使って武器や防具を\n買うことができます",
      "このゲームは中断していても\n勇者たちは経験値や\nゴールドを稼ぎ続けます\n\n上手く放置しながら\nゲームを進めましょう\n\nそれでは魔王討伐\n頑張ってください！"
    };

    string[] titleEn = new string[]
    {
      "About the Game",
      "Manual Attacks",
      "Raising Your Level 1",
      "Raising Your Level 2",
      "Raise Your Level Even More",
      "Challenge a Boss",
      "Boss Battles",
      "Opening New Areas",
      "Moving on the World Map",
      "Conclusion"
    };

    string[] textEn = new string[]
    {
      "Houchi Quest is an RPG where you let the game progress on its own.\n\nYour party will mostly attack automatically, so you can simply watch as they defeat their foes.",
      "Only your Hero can be controlled manually and will attack immediately when you tap the Attack button.\n\nTry rapidly tapping the Attack Button to see what happens.",
      "You can raise your team members by using EXP gained in battle.\n\nGo to the Team Formation screen now and try raising the Hero’s level.",
      "You raised the Hero’s level!\n\nKeep on raising your team members’ level as much as you can by defeating foes to gain EXP.",
      "Try facing off against a boss in the next area.\n\nYou’re sure to lose against the boss at your current level.\n\nTry raising your level to 4 before facing this boss.",
      "You’re strong enough now so try your luck against a boss.\n\nTap the Boss button to challenge the boss.",
      "In Boss Battles, you can’t use the attack button to make your Hero attack or level up.\n\nAll you can do is hope for victory and watch them fight.",
      "You defeated the boss!\nCongratulations\n\nBy defeating this boss, you can now proceed to the next area.\n\nKeep on beating bosses to get to the Castle where the Demon King resides!",
      "Tap the Map button to go back to areas you’ve cleared or go to the Shop.\n\nAt the Shop, you can use Gold earned in battles to purchase weapons and armor. You can do this even while the game is paused.",
      "Your team members will continue to earn Gold and EXP.\n\nStrategically let them do their thing as they proceed through the game.\n\nOkay, now do your best to defeat the Demon King!",
    };

    public UILabel bossLabel;
    public UILabel mapLabel;
    public UIButton bossButton;
    public UIButton mapButton;
    public Color nomalColor;

    void Start()
    {
        // PlayerPrefs.GetInt returns 0 when no value is saved, so a new player starts at step 0.
        GlobalParam.tyutrealNum = PlayerPrefs.GetInt("TyutorealNum");

        tmpNum = GlobalParam.tyutrealNum-1;

        // In the dungeon the saved step is shown one further on: a saved 6 becomes step 7 while
        // tmpNum is 5.
        if (GlobalParam.DansionFlg)
        {
            GlobalParam.tyutrealNum++;
        }

        // Both labels use enFont for any language other than Japanese.
        if (GlobalParam.langage != GlobalParam.LANGAGE.JP)
        {
            textLabel.trueTypeFont = enFont;
            titleLabel.trueTypeFont = enFont;
        }
    }

    void Update()
    {
        if (tmpNum != GlobalParam.tyutrealNum)
        {
            // Shows before tmpNum is updated; the waiting branch below is skipped this frame, so
            // the 0.5 s delay counts from the frame after the page changes.
            TyutorealShow();
            tmpNum = GlobalParam.tyutrealNum;
            GlobalParam.nextStep = GlobalParam.STEP.TURTREAL;

        }
        else if (!buttonEnableFlg)
        {
            waitAddTime += Time.deltaTime;

            if (waitAddTime > waitTime)
            {
                buttonEnableFlg = true;
                waitAddTime = 0.0f;
            }
        }

        // Step 1 ends once at least 5 experience is held, also hiding the hand shown by step 1's
        // button press.
        if (GlobalParam.HaveExp >= 5 && GlobalParam.tyutrealNum == 1)
        {
            GlobalParam.tyutrealNum++;
            hand[0].SetActive(false);
        }

        // Step 4 ends when the first entry of PlayerLV reaches 3.
        if (GlobalParam.PlayerLV[0] >= 3 && GlobalParam.tyutrealNum == 4)
        {
            GlobalParam.tyutrealNum++;
        }

        // Step 6 ends on mission 1 outside the dungeon; its button case deactivates this object,
        // which halts Update until reactivated.
        if (GlobalParam.MissionID == 1 && GlobalParam.tyutrealNum == 6 && !GlobalParam.DansionFlg)
        {
            GlobalParam.tyutrealNum++;
        }
    }

    private void TyutorealShow()
    {
        // Resetting the TweenScale before enabling replays the pop-up animation on every step
        // change, not only the first.
        tyutorealWindow.GetComponent<TweenScale>().ResetToBeginning();
        tyutorealWindow.GetComponent<TweenScale>().enabled = true;

        tyutorealWindow.SetActive(true);

        if (GlobalParam.langage == GlobalParam.LANGAGE.JP)
        {
            titleLabel.text = titleJp[GlobalParam.tyutrealNum];
        }
        else
        {
            titleLabel.text = titleEn[GlobalParam.tyutrealNum];
        }

        if (GlobalParam.langage == GlobalParam.LANGAGE.JP)
        {
            textLabel.text = textJp[GlobalParam.tyutrealNum];
        }
        else
        {
            textLabel.text = textEn[GlobalParam.tyutrealNum];
        }
        
    }

    public void TyutorealButton()
    {
        if (buttonEnableFlg)
        {
            buttonEnableFlg = false;

            // Cases 0, 3, 7 and 8 only advance the step and leave the window open for the next
            // page; the rest close it and hand control back to the game.
            switch (GlobalParam.tyutrealNum)
            {
                case 0:
                    {
                        GlobalParam.tyutrealNum++;
                        break;
                    }

                case 1:
                    {
                        tyutorealWindow.SetActive(false);
                        hand[0].SetActive(true);
                        GlobalParam.nextStep = GlobalParam.STEP.GAME;
                        // Progress is saved only on steps 1, 2, 4, 5 and 9; restarting on another
                        // step shows the last saved one again.
                        PlayerPrefs.SetInt("TyutorealNum", GlobalParam.tyutrealNum);
                        PlayerPrefs.Save();
                        break;
                    }

                case 2:
                    {
                        tyutorealWindow.SetActive(false);
                        hand[1].SetActive(true);
                        GlobalParam.nextStep = GlobalParam.STEP.GAME;
                        PlayerPrefs.SetInt("TyutorealNum", GlobalParam.tyutrealNum);
                        PlayerPrefs.Save();
                        break;
                    }

                case 3:
                    {
                        GlobalParam.tyutrealNum++;
                        break;
                    }

                case 4:
                    {
                        tyutorealWindow.SetActive(false);
                        GlobalParam.nextStep = GlobalParam.STEP.GAME;
                        PlayerPrefs.SetInt("TyutorealNum", GlobalParam.tyutrealNum);
                        PlayerPrefs.Save();
                        break;
                    }

                case 5:
                    {
                        tyutorealWindow.SetActive(false);
                        hand[2].SetActive(true);

                        // Unlocks the boss button by enabling it and restoring its label colour.
                        bossLabel.color = nomalColor;
                        bossButton.isEnabled = true;
                        GlobalParam.nextStep = GlobalParam.STEP.GAME;
                        PlayerPrefs.SetInt("TyutorealNum", GlobalParam.tyutrealNum);
                        PlayerPrefs.Save();
                        break;
                    }

                case 6:
                    {
                        tyutorealWindow.SetActive(false);
                        GlobalParam.nextStep = GlobalParam.STEP.GAME;
                        // Step 6 saves nothing and deactivates this whole component's object.
                        gameObject.SetActive(false);
                        break;
                    }

                case 7:
                    {
                        GlobalParam.tyutrealNum++;
                        break;
                    }
                case 8:
                    {
                        GlobalParam.tyutrealNum++;
                        break;
                    }

                case 9:
                    {
                        tyutorealWindow.SetActive(false);
                        // TyutorealFlg is written as a string and GlobalParam.tyutorealFlg
                        // cleared; a saved step of 9 also lets UnityAdsButton start its ad polling
                        // outside the dungeon.
                        PlayerPrefs.SetString("TyutorealFlg", "true");
                        GlobalParam.nextStep = GlobalParam.STEP.GAME;

                        mapLabel.color = nomalColor;
                        mapButton.isEnabled = true;
                        GlobalParam.tyutorealFlg = false;

                        PlayerPrefs.SetInt("TyutorealNum", GlobalParam.tyutrealNum);
                        PlayerPrefs.Save();
                        break;
                    }
            }
        }
    }
}
