// Jobs 9 to 18: the status window, shop, sound, tutorials, ads, leaderboard, sharing,
// screenshot and screen fit, with the rules they rest on.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StatusWindowLevelsUpWithExpAndClosesBack()
	{
		// 20 EXP covers one level-up costing 5. Opening the window must set windowOpenFlg, hide
		// ButtonWindow and the banner, and show member 0's name, level and cost.
		Play.Start(Play.Done("HaveExp", "20"));
		Host.Tap("PlayerStatePlanel", "PlayerStateWindowOpen");
		Assert.True(GlobalParam.windowOpenFlg && !Host.Find("ButtonWindow").activeSelf);
		Assert.False(Play.Get<GoogleMobileAdBanner>("ADController").shown);
		Assert.Equal("勇者", Play.Text("Plate0Label0"));
		Assert.Equal("Lv.1", Play.Text("Plate0Label1"));
		Assert.Equal("5", Play.Text("Plate0Label2"));
		long exp = GlobalParam.HaveExp;
		Host.Tap("PlayerStatePlanel", "LevelUPButton1");
		// One tap spends exactly the shown cost and saves level 1, while the label reads Lv.2. So
		// the label shows the saved level plus one.
		Assert.Equal(exp - 5, GlobalParam.HaveExp);
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerLV0"));
		Assert.True(Host.Find("LevelUP0").activeSelf);
		Assert.Equal("Lv.2", Play.Text("Plate0Label1"));
		// The next cost is 3 × 2.5 × PlayerState[0, 4] + 5, truncated; with 2 this is 20. The
		// member's ATK must match the new FixState value.
		Assert.Equal(((long)((2 + 1) * 1 * 2.5f * PlayerData.PlayerState[0, 4] + 5f)).ToString(), Play.Text("Plate0Label2"));
		Assert.Equal(GlobalParam.FixState[0, 0], Play.Get<PlayerControoler>("Player0").ATK);
		// With no EXP the tap must change nothing. Closing then brings back the buttons and the
		// banner.
		GlobalParam.HaveExp = 0;
		Host.Tap("PlayerStatePlanel", "LevelUPButton1");
		Assert.Equal(1, GlobalParam.PlayerLV[0]);
		Host.Tap("PlayerStatePlanel", "PlayerStateWindowClose");
		Assert.True(!GlobalParam.windowOpenFlg && Host.Find("ButtonWindow").activeSelf && !Host.Find("PlayerStatePlanel").activeSelf);
		Assert.True(Play.Get<GoogleMobileAdBanner>("ADController").shown);
	}

	[Fact]
	public void ReachingAnUnlockLevelShowsTheNewSkillNotice()
	{
		// From saved level 2, the first tap gives no notice. The second shows NewSkill0 with skill
		// state 2, and the notice hides within a second.
		Play.Start(Play.Done("HaveExp", "100000", "PlayerLV0", "2"));
		Host.Tap("PlayerStatePlanel", "PlayerStateWindowOpen");
		Host.Tap("PlayerStatePlanel", "LevelUPButton1");
		Assert.False(Host.Find("NewSkill0").activeSelf);
		Host.Tap("PlayerStatePlanel", "LevelUPButton1");
		Assert.True(Host.Find("NewSkill0").activeSelf);
		Assert.Equal(2, GlobalParam.playerSkillState[0]);
		Play.Until(() => false, 1);
		Assert.False(Host.Find("NewSkill0").activeSelf);
	}

	[Fact]
	public void SkillDetailsShowLearnedAndLockedSkillsInBothLanguages()
	{
		Play.Start(Play.Done());
		Host.Tap("PlayerStatePlanel", "PlayerStateWindowOpen");
		// Window 2 lists member 1's skills. In Japanese the locked one shows a fixed note and the
		// unlock level, PlayerGetSkillLevel[1, 1] + 1; in English it shows its name,
		// SkillNameEn[4].
		Host.Tap("PlayerStatePlanel", "OpenSkillDetealWindow2");
		Assert.Equal(PlayerData.SkillNameJp[3], Play.Text("SkillName0"));
		Assert.Equal(PlayerData.SkillTextJp[3], Play.Text("SkillText0"));
		Assert.Equal("まだ覚えていない", Play.Text("SkillName1"));
		Assert.Equal("Lv" + (PlayerData.PlayerGetSkillLevel[1, 1] + 1) + "で習得", Play.Text("SkillText1"));
		// Member 1 at level 0 with no EXP must stay at level 0.
		Host.Tap("PlayerStatePlanel", "LevelUPButton2");
		Assert.Equal(0, GlobalParam.PlayerLV[1]);
		Host.Tap("PlayerStatePlanel", "SkillWindowClose");
		Assert.False(Host.Find("SkillDetealWindow").activeSelf);

		// Restart keeps the same save and only switches the language.
		Play.Restart(SystemLanguage.English);
		Host.Tap("PlayerStatePlanel", "PlayerStateWindowOpen");
		Assert.Equal("Warrior", Play.Text("Plate1Label0"));
		Host.Tap("PlayerStatePlanel", "OpenSkillDetealWindow2");
		Assert.Equal(PlayerData.SkillTextEn[3], Play.Text("SkillText0"));
		Assert.Equal(PlayerData.SkillNameEn[4], Play.Text("SkillName1"));
		Assert.Equal("This skill is unlocked at level " + (PlayerData.PlayerGetSkillLevel[1, 1] + 1), Play.Text("SkillText1"));
	}

	[Fact]
	public void ShopListsBuysUntilGoldRunsOutAndReturns()
	{
		// 400 gold buys item 0 at 100 and again at its new price 225, leaving 75. So the third tap
		// must fail with the not-enough-money line.
		Play.Start(Play.Done("HaveGold", "400"));
		// Entering the boss battle first lets the test check that leaving the shop returns to Main
		// with DansionFlg off.
		Host.Tap("BattleContrller", "BossBattle");
		Assert.Equal("scene Shop", Host.Command("tap BattleContrller ShopButton"));
		Assert.Equal("いらっしゃい", Play.Text("TraderText"));
		Assert.Equal("400G", Play.Text("HaveGold"));
		Assert.Equal(4, EngineLoop.objects.FindAll(o => o.name == "ShopPlate(Clone)").Count);
		Assert.Equal(DropItemData.ItemNameJP[0], Play.Text("ItemName"));
		Assert.Equal("100G", Play.Text("Price"));
		Host.Tap("ShopPlate(Clone)", "BuyItem");
		Host.Command("wait 0.1");
		Assert.Equal("ありがとよっ！", Play.Text("TraderText"));
		Assert.Equal("300G", Play.Text("HaveGold"));
		Assert.Equal(1, PlayerPrefs.GetInt("HaveItem0"));
		Assert.Equal("225G", Play.Text("Price"));
		Host.Tap("ShopPlate(Clone)", "BuyItem");
		Host.Tap("ShopPlate(Clone)", "BuyItem");
		Assert.Equal("お金が足りないよ", Play.Text("TraderText"));
		Assert.Equal(75, GlobalParam.haveGold);
		Host.Tap("ShopController", "CloseShop");
		Assert.True(Play.Until(() => EngineLoop.scene == "Main", 1));
		Assert.False(GlobalParam.DansionFlg);
	}

	[Fact]
	public void ShopFiltersByAreaAndOwnedCountAndGivesExpItemsAtOnce()
	{
		// In area 1, with item 1 owned 9 times, four plates are listed. The plate tapped as #4
		// adds ItemState[5, 1] to EXP at once and saves no owned count.
		Play.Start(Play.Done("HaveGold", "1000", "currentArea", "1", "HaveItem1", "9"));
		Host.Command("tap BattleContrller ShopButton");
		Assert.Equal(4, EngineLoop.objects.FindAll(o => o.name == "ShopPlate(Clone)").Count);
		long exp = GlobalParam.HaveExp;
		Host.Tap("ShopPlate(Clone)#4", "BuyItem");
		Assert.Equal(exp + DropItemData.ItemState[5, 1], GlobalParam.HaveExp);
		Assert.False(PlayerPrefs.HasKey("HaveItem5"));
		// MissonCler 32 lets the reopened shop list five plates. Escape in the shop must then
		// quit.
		PlayerPrefs.SetInt("MissonCler", 32);
		Host.Command("tap ShopController CloseShop");
		Host.Command("wait 1");
		Host.Command("tap BattleContrller ShopButton");
		Assert.Equal(5, EngineLoop.objects.FindAll(o => o.name == "ShopPlate(Clone)").Count);
		Input.Press(KeyCode.Escape);
		Host.Command("wait 0.1");
		Assert.True(EngineLoop.quit);
	}

	[Fact]
	public void MuteIsSavedAndKeptAndMusicFadesOrStops()
	{
		Play.Start(Play.Done());
		// Music plays at start. Switching sound off saves Off, and after a restart the source is
		// muted, the listener disabled and the mute icon shown.
		AudioSource music = Play.Get<AudioSource>("MainCamera");
		Assert.True(music.isPlaying);
		Host.Tap("SoundController", "SoundSwich");
		Assert.Equal("Off", PlayerPrefs.GetString("Sound"));
		Play.Restart();
		Assert.False(GlobalParam.audioFlg);
		Assert.True(Play.Get<AudioSource>("MainCamera").mute && !Play.Get<AudioListener>("MainCamera").enabled);
		Assert.Equal("Buttons_Mute", Play.Get<UISprite>("SoundButtonImage").spriteName);
		Host.Tap("SoundController", "SoundSwich");
		Assert.Equal("Buttons_Sound", Play.Get<UISprite>("SoundButtonImage").spriteName);
		Assert.True(GlobalParam.audioFlg && Play.Get<AudioListener>("MainCamera").enabled);
		// BGMController false must fade the volume to 0 within about a second, and BGMPlayer false
		// stops it. BGMController true plays again at volume 1.
		Host.Tap("SoundController", "BGMController", "false");
		Assert.True(Play.Until(() => Play.Get<AudioSource>("MainCamera").volume <= 0, 1.1f));
		Host.Tap("SoundController", "BGMPlayer", "false");
		Assert.False(Play.Get<AudioSource>("MainCamera").isPlaying);
		Host.Tap("SoundController", "BGMController", "true");
		Assert.True(Play.Get<AudioSource>("MainCamera").isPlaying);
		Assert.Equal(1f, Play.Get<AudioSource>("MainCamera").volume);
		// If BGMPlayer true interrupts a fade, the volume must end at 1 rather than 0.
		Host.Tap("SoundController", "BGMController", "false");
		Play.Until(() => false, 0.2f);
		Host.Tap("SoundController", "BGMPlayer", "true");
		Play.Until(() => false, 1.1f);
		Assert.Equal(1f, Play.Get<AudioSource>("MainCamera").volume);

		// The Ending scene's sound controller must save the same setting and fade the same way.
		Application.LoadLevel("Ending");
		Play.Until(() => false, 0.1f);
		Host.Tap("EndingSoundController", "SoundSwich");
		Assert.Equal("Off", PlayerPrefs.GetString("Sound"));
		Assert.True(Play.Get<AudioSource>("MainCamera").mute);
		Host.Tap("EndingSoundController", "BGMController", "false");
		Assert.True(Play.Until(() => Play.Get<AudioSource>("MainCamera").volume <= 0, 1.1f));
		Host.Tap("EndingSoundController", "BGMPlayer", "true");
		Assert.Equal(1f, Play.Get<AudioSource>("MainCamera").volume);
	}

	static void Next()
	{
		Play.Until(() => false, 0.6f);
		Host.Tap("Tyutoreal", "TyutorealButton");
	}

	[Fact]
	public void StepTutorialWalksToTheEndAndIsGoneAfterARestart()
	{
		// Without Done the tutorial is unfinished. The boss button starts disabled, and the step
		// becomes TURTREAL within a tenth of a second.
		Play.Start();
		Assert.False(Play.Get<UIButton>("BossButton").isEnabled);
		Assert.True(Play.Until(() => GlobalParam.nowStep == GlobalParam.STEP.TURTREAL, 0.1f));
		Next();
		Assert.Equal(1, GlobalParam.tyutrealNum);
		Next();
		Assert.True(Host.Find("Hand0").activeSelf);
		// Step 2 must arrive on its own within a minute of battle after the hand is shown.
		Assert.True(Play.Until(() => GlobalParam.tyutrealNum == 2, 60));
		Next();
		// Extra EXP lets level-up taps succeed. The first tap, with the status hand shown, moves
		// the tutorial to 3.
		GlobalParam.HaveExp += 100000;
		Host.Tap("PlayerStatePlanel", "PlayerStateWindowOpen");
		Assert.True(Host.Find("StatusHand").activeSelf);
		Host.Tap("PlayerStatePlanel", "LevelUPButton1");
		Assert.Equal(3, GlobalParam.tyutrealNum);
		Next();
		Next();
		Host.Tap("PlayerStatePlanel", "LevelUPButton1");
		Host.Tap("PlayerStatePlanel", "LevelUPButton1");
		Assert.True(Play.Until(() => GlobalParam.tyutrealNum == 5, 1));
		Next();
		Assert.True(Play.Get<UIButton>("BossButton").isEnabled);
		// Five level-ups for each member come before the boss tap, which must load Main and move
		// the tutorial to 6.
		for (int i = 0; i < 5; i++)
			for (int n = 0; n < 5; n++) Host.Tap("PlayerStatePlanel", "LevelUPButton" + (i + 1));
		Host.Tap("PlayerStatePlanel", "PlayerStateWindowClose");
		Assert.Equal("scene Main", Host.Command("tap BattleContrller BossBattle"));
		Assert.Equal(6, GlobalParam.tyutrealNum);
		Next();
		Assert.False(Host.Find("Tyutoreal").activeSelf);
		// Steps 7 to 9 follow the boss battle. The last tap saves TyutorealFlg as true and enables
		// both buttons, which stay enabled after a restart.
		Assert.True(Play.Until(() => GlobalParam.tyutrealNum == 7, 180));
		Next();
		Next();
		Assert.Equal(9, GlobalParam.tyutrealNum);
		Next();
		Assert.Equal("true", PlayerPrefs.GetString("TyutorealFlg"));
		Assert.True(Play.Get<UIButton>("BossButton").isEnabled && Play.Get<UIButton>("MapButton").isEnabled);
		Play.Restart();
		Assert.False(Host.Find("Tyutoreal").activeSelf);
		Assert.True(Play.Get<UIButton>("BossButton").isEnabled && Play.Get<UIButton>("MapButton").isEnabled);
	}

	[Fact]
	public void PictureTutorialPagesAndIsMarkedSeenAfterFourViewings()
	{
		Play.Start(Play.Done());
		// Each viewing of set 0 goes forward, back and forward to T3, where GameStart replaces
		// Next. After the fourth viewing, trutreal holds END.
		for (int viewing = 0; viewing < 4; viewing++)
		{
			Host.Tap("Turtoreal", "ShowTexture", "0");
			Assert.True(Host.Find("TutorialTexture").activeSelf && !Host.Find("BackButton").activeSelf);
			Host.Tap("Turtoreal", "NextPage");
			Assert.Equal("T1", Play.Get<UISprite>("TutorialTexture").spriteName);
			Assert.True(Host.Find("BackButton").activeSelf);
			Host.Tap("Turtoreal", "NextPage");
			Host.Tap("Turtoreal", "BackPage");
			Host.Tap("Turtoreal", "NextPage");
			Host.Tap("Turtoreal", "NextPage");
			Assert.Equal("T3", Play.Get<UISprite>("TutorialTexture").spriteName);
			Assert.True(Host.Find("GameStartButton").activeSelf && !Host.Find("NextButton").activeSelf);
			Host.Tap("Turtoreal", "GameStart");
			Assert.False(Host.Find("TutorialTexture").activeSelf);
		}
		Assert.Equal("END", PlayerPrefs.GetString("trutreal"));
		Play.Restart(SystemLanguage.English);
		// In English, set 2 starts on a TE-named sprite.
		Host.Tap("Turtoreal", "ShowTexture", "2");
		Assert.Equal("TE2", Play.Get<UISprite>("TutorialTexture").spriteName);
	}

	[Fact]
	public void RewardedVideoGrantsTheBoostAndStartsTheButtonCooldown()
	{
		Play.Start(Play.Done());
		// The banner and ad button show at start. The button opens a yes/no window and sets
		// windowOpenFlg.
		Assert.True(Play.Get<GoogleMobileAdBanner>("ADController").shown);
		Assert.True(Host.Find("AdMovieButton").activeSelf);
		Host.Tap("ADController", "ShowAdMovieButton");
		Assert.True(Host.Find("AdMovieYesNoWindow").activeSelf && GlobalParam.windowOpenFlg);
		// With no frames run, starting the video must print its placement, save GoldBust 1, show
		// the boost text and reward window, and hide the ad button.
		string output = Play.Output(() => Host.Tap("ADController", "StartAdMoviewButton"));
		Assert.Contains("Video ad rewardedVideo shown", output);
		Assert.Equal(1, PlayerPrefs.GetInt("GoldBust"));
		Assert.True(Host.Find("EXPBustText").activeSelf && Host.Find("GetRewardWindow").activeSelf);
		Assert.False(Host.Find("AdMovieButton").activeSelf);
		Host.Tap("ADController", "CloseGetRewardWindow");
		Assert.False(GlobalParam.windowOpenFlg);
		// With the boost, an EXP popup must read 10, 15 or 20, against 2, 3 or 4 once the boost
		// has ended.
		Assert.True(Play.Until(() => Host.Find("ExpText(Clone)") != null && Array.IndexOf(new[] { "EXP + 10", "EXP + 15", "EXP + 20" }, Play.Text("ExpText(Clone)")) >= 0, 30));
		// An AdButtonTime eight minutes old must bring the button back within 2 seconds.
		PlayerPrefs.SetString("AdButtonTime", DateTime.Now.AddMinutes(-8).ToString());
		Assert.True(Play.Until(() => Host.Find("AdMovieButton").activeSelf, 2));
		Host.Tap("ADController", "ShowAdMovieButton");
		Assert.Contains("Video ad rewardedVideo shown", Play.Output(() => Host.Tap("ADController", "StartAdMoviewButton")));

		// After a restart the button stays hidden for 2 seconds, yet CheckGameOverAdButton must
		// return True.
		Play.Restart();
		Play.Until(() => false, 2);
		Assert.False(Host.Find("AdMovieButton").activeSelf);
		Assert.Equal("CheckGameOverAdButton returned True", Host.Tap("UnityAdsButton", "CheckGameOverAdButton"));
	}

	[Fact]
	public void BoostEndsAfterThreeMinutesAndEverySixthStartShowsAnInterstitial()
	{
		// A GoldBustTime 181 seconds old must end the boost at start. ADCount goes from 4 to 5,
		// and the next run shows an interstitial and resets it to 0.
		Play.Start(Play.Done("GoldBust", "1", "GoldBustTime", Play.Ticks(181), "ADCount", "4"));
		Assert.Equal(0, PlayerPrefs.GetInt("GoldBust"));
		Assert.False(Host.Find("EXPBustText").activeSelf);
		Assert.True(Play.Until(() => Host.Find("ExpText(Clone)") != null, 30));
		Assert.Contains(Play.Text("ExpText(Clone)"), new[] { "EXP + 2", "EXP + 3", "EXP + 4" });
		Assert.Equal(5, PlayerPrefs.GetInt("ADCount"));
		Assert.Contains("Interstitial ad shown", Play.Output(() => Play.Restart()));
		Assert.Equal(0, PlayerPrefs.GetInt("ADCount"));
		Play.Until(() => false, 1);
		// The ad button shows after a second and is hidden again within twenty more.
		Assert.True(Host.Find("AdMovieButton").activeSelf);
		Play.Until(() => false, 20);
		Assert.False(Host.Find("AdMovieButton").activeSelf);
	}

	[Fact]
	public void LeaderboardSignsInThenShowsTheBoardAndSharesTheFloor()
	{
		// With no Sinin saved, the first ranking tap signs in, saves Sinin 1 and reports floor 7.
		// Scores are cleared on each restart, so the 7 comes from this tap.
		Play.Start(Play.Done("SPDansionFloor", "7"));
		Assert.False(GlobalParam.singInFlg);
		Host.Tap("LeaderBoardController", "ShowRanking");
		Assert.True(GlobalParam.singInFlg);
		Assert.Equal(1, PlayerPrefs.GetInt("Sinin"));
		Assert.Equal(7, Social.scores["special_dungeon_floor"]);
		Assert.Contains("special_dungeon_floor: 7", Play.Output(() => Host.Tap("LeaderBoardController", "ShowRankingMode")));
		// Both share taps must carry the floor count and an escaped game page, in Japanese and
		// then in English.
		string line = Play.Output(() => Host.Tap("LeaderBoardController", "PostLine"));
		Assert.Contains("OpenURL https://line.me/R/msg/text/?" + Uri.EscapeDataString("放置して世界を救うRPG【放置クエスト】 現在無限ダンジョン 7階層"), line);
		Assert.Contains(Uri.EscapeDataString("https://game-info.example/"), line);
		Play.Restart(SystemLanguage.English);
		string tweet = Play.Output(() => Host.Tap("LeaderBoardController", "PostTwitter"));
		Assert.Contains("&url=" + Uri.EscapeDataString("https://game-info.example/en/"), tweet);
		Assert.Contains(Uri.EscapeDataString("Floor 7 #AutomaticRPG"), tweet);
	}

	[Fact]
	public void SharingAndReviewOpenTheirAddresses()
	{
		Play.Start(Play.Done());
		// Each tap prints OpenURL with its escaped text and page address.
		string tweet = Play.Output(() => Host.Tap("SocialController", "PostTwitter"));
		Assert.Contains("OpenURL https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString("勇者を放置してたら魔王を倒してた！【放置クエスト】 #放置クエスト ") + "&url=" + Uri.EscapeDataString("https://idle-quest.example/"), tweet);
		Assert.Contains(Uri.EscapeDataString("https://idle-quest.example/"), Play.Output(() => Host.Tap("SocialController", "PostLine")));
		Assert.Contains("OpenURL https://playstore.example/app/idle-quest", Play.Output(() => Host.Tap("SocialController", "ReviewWebJump")));
	}

	[Fact]
	public void SpaceSavesAScreenshot()
	{
		Play.Start(Play.Done());
		// Old PNGs are removed so the single file after Space is the new shot. 0x89 is the first
		// byte of every PNG file.
		foreach (string old in Directory.GetFiles(Application.dataPath, "*.png")) File.Delete(old);
		Host.Key("Space");
		string[] shots = Directory.GetFiles(Application.dataPath, "*.png");
		Assert.Single(shots);
		Assert.Equal(0x89, File.ReadAllBytes(shots[0])[0]);
	}

	[Fact]
	public void TallScreensRaiseTheManualHeight()
	{
		Play.Start(Play.Done());
		// The default screen gives 568; a 1920 by 1080 screen must give 240.
		Assert.Equal(568, Play.Get<UIRoot>("UIRoot").manualHeight);
		Screen.width = 1920;
		Screen.height = 1080;
		Play.Restart();
		Assert.Equal(240, Play.Get<UIRoot>("UIRoot").manualHeight);
		// Screen is static, so the tall size is set back before later tests restart the game.
		Screen.width = 1080;
		Screen.height = 1920;
	}
}
