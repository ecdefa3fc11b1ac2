// Jobs 5 and 6: the boss battle and the special dungeon, with the rules they rest on.
using UnityEngine;
using Xunit;

public class DungeonTests
{
	[Fact]
	public void BossBattleWinOpensTheNextMission()
	{
		// With the whole party at level 5, the boss tap must load Main with DansionFlg set and an
		// enemy count of 5.
		Play.Start(Play.Levels(5, Play.Done()));
		Assert.Equal("scene Main", Host.Command("tap BattleContrller BossBattle"));
		Play.Until(() => false, 0.1f);
		Assert.True(GlobalParam.DansionFlg);
		Assert.Equal("5", Play.Text("EnemyCount"));
		// The boss appears in slot 4 only after all four normal slots are empty. Its sprite is
		// MissionData[0, 1] and its width is 32 times 5.
		Assert.True(Play.Until(() => Host.Find("Enemy4").activeSelf, 60));
		for (int i = 0; i < 4; i++) Assert.False(GlobalParam.LiveEnemyObj[i]);
		Play.Until(() => false, 0.1f);
		UISprite boss = Play.Get<UISprite>("Enemy4");
		Assert.Equal(GameData.MissionData[0, 1].ToString(), boss.spriteName);
		Assert.Equal(32 * 5, boss.width);
		// Winning must move MissionID to 1 and save area 1 with one mission cleared. After 4.1
		// more seconds the dungeon flag is off and idle enemies use sprites 3 to 5.
		Assert.True(Play.Until(() => GlobalParam.MissionID == 1, 120));
		Assert.Equal(1, PlayerPrefs.GetInt("currentArea"));
		Assert.Equal(1, PlayerPrefs.GetInt("MissonCler"));
		Play.Until(() => false, 4.1f);
		Assert.False(GlobalParam.DansionFlg);
		Assert.InRange(int.Parse(Play.Get<UISprite>("Enemy0").spriteName), 3, 5);
	}

	[Fact]
	public void WipedPartyReturnsToIdleOnTheSameMission()
	{
		Play.Start(Play.Done());
		Host.Tap("BattleContrller", "BossBattle");
		// Without level-ups the party is expected to be wiped. After GAMEOVER with 5 dead, play
		// must return within 4 seconds to GAME on mission 0 with enemyNum 0 and living sprites.
		Assert.True(Play.Until(() => GlobalParam.nowStep == GlobalParam.STEP.GAMEOVER, 120));
		Assert.Equal(5, GlobalParam.PlayerDeadNum);
		Assert.Equal("Dead", Play.Get<UISprite>("Player0").spriteName);
		Assert.True(Play.Until(() => !GlobalParam.DansionFlg, 4));
		Play.Until(() => false, 0.1f);
		Assert.Equal(0, GlobalParam.MissionID);
		Assert.Equal(0, GlobalParam.enemyNum);
		Assert.Equal(GlobalParam.STEP.GAME, GlobalParam.nowStep);
		Assert.Equal("player_0", Play.Get<UISprite>("Player0").spriteName);
	}

	[Fact]
	public void LastMissionClearedLeadsToTheEnding()
	{
		// Level 25 starting in area 2 must reach the Ending scene within 300 seconds, with 3
		// missions saved as cleared.
		Play.Start(Play.Levels(25, Play.Done("currentArea", "2")));
		Host.Tap("BattleContrller", "BossBattle");
		Assert.True(Play.Until(() => EngineLoop.scene == "Ending", 300));
		Assert.Equal(3, PlayerPrefs.GetInt("MissonCler"));
		Assert.False(GlobalParam.DansionFlg);
	}

	[Fact]
	public void OnlyTheBossCorpseBurstsAgainAndAgain()
	{
		Play.Start(Play.Done());
		Host.Tap("BattleContrller", "BossBattle");
		Play.Until(() => false, 0.1f);
		GlobalParam.nextStep = GlobalParam.STEP.TURTREAL;
		GameObject corpse = Host.Find("DeadEnemy0");
		corpse.SetActive(true);
		// With enemyNum equal to MissionData[0, 0] the corpse leaves one DeadEffect. After the
		// 4-second wait, one more enemy makes the total four.
		GlobalParam.enemyNum = GameData.MissionData[0, 0];
		corpse.SendMessage("ChoiceSprite", 0);
		Play.Until(() => false, 0.5f);
		Assert.Single(EngineLoop.objects.FindAll(o => o.name == "DeadEffect(Clone)"));
		Play.Until(() => false, 4);
		GlobalParam.enemyNum++;
		corpse.SetActive(true);
		corpse.SendMessage("ChoiceSprite", 0);
		Play.Until(() => false, 0.5f);
		Assert.Equal(4, EngineLoop.objects.FindAll(o => o.name == "DeadEffect(Clone)").Count);
	}

	[Fact]
	public void SpecialDungeonClearSavesAndReportsTheNextFloor()
	{
		// Sinin saved as 1 sets singInFlg at start. Floor 3 of the special dungeon counts 25
		// enemies, and their sprites follow SPMonster_ plus their id.
		Play.Start(Play.Levels(80, Play.Done("SPDansionFloor", "3", "Sinin", "1")));
		Assert.True(GlobalParam.singInFlg);
		Host.Tap("BattleContrller", "SPDansionBattle");
		Play.Until(() => false, 0.1f);
		Assert.Equal("25", Play.Text("EnemyCount"));
		var enemy = Play.Get<EnemyControoler>("Enemy0");
		Assert.Equal("SPMonster_" + enemy.EnemyId, enemy.enemySprite.spriteName);
		// With p = 3 × 5 + 132 = 147: 5 × 147² / 10 = 10804 in integer division, plus 735 plus
		// 4000 is 15539, halved to 7769. That is then scaled by the type factor.
		long p = 3 * 5 + 132;
		Assert.Equal((long)(((5 * p * p / 10 + 5 * p + 4000) / 2) * GameData.enemyStatsType[enemy.EnemyId, 0]), enemy.ATK);
		Assert.True(Play.Until(() => GlobalParam.SPDansionBossFlg, 300));
		Play.Until(() => false, 0.1f);
		Assert.Equal("SPMonsterBoss_3", Play.Get<UISprite>("Enemy4").spriteName);
		// The boss's private skillID is read by reflection and must be 47 plus the floor.
		Assert.Equal(47 + 3, Play.Get<EnemyControoler>("Enemy4").GetType().GetField("skillID", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Play.Get<EnemyControoler>("Enemy4")));
		// Output is captured while the floor is cleared, to find the score report. Floor 4 must be
		// saved and kept as the board's best.
		string output = Play.Output(() => Play.Until(() => GlobalParam.SPDansionFloor == 4, 300));
		Assert.Equal(4, GlobalParam.SPDansionFloor);
		Assert.Equal(4, PlayerPrefs.GetInt("SPDansionFloor"));
		Assert.Contains("ReportScore 4", output);
		Assert.Equal(4, Social.scores["special_dungeon_floor"]);
		Play.Until(() => false, 0.1f);
		Assert.True(GlobalParam.SPDansionFlg && !GlobalParam.SPDansionBossFlg);
	}

	[Fact]
	public void DemonKingKeepsPlayGoingAndItsFallRepeatsTheFloor()
	{
		Play.Start(Play.Levels(80, Play.Done("SPDansionFloor", "3")));
		Host.Tap("BattleContrller", "SPDansionBattle");
		Assert.True(Play.Until(() => GlobalParam.SPDansionBossFlg, 300));
		// Forcing demonKingFlg with GAMECLEAR must leave the step at GAME. DemonKingAppered then
		// shows sprite 11 in slot 4 and lists it as a live enemy.
		GlobalParam.demonKingFlg = true;
		GlobalParam.nextStep = GlobalParam.STEP.GAMECLEAR;
		Play.Until(() => false, 0.1f);
		Assert.Equal(GlobalParam.STEP.GAME, GlobalParam.nowStep);
		GameObject slot = Host.Find("Enemy4");
		slot.SendMessage("DemonKingAppered");
		Assert.Equal("SPMonsterBoss_11", Play.Get<UISprite>("Enemy4").spriteName);
		Assert.True(GlobalParam.LiveEnemyObj[4] == slot);
		// When the flag clears the floor reads 2. Within 5 seconds the saved floor must be 3
		// again, so the same floor is played.
		Assert.True(Play.Until(() => !GlobalParam.demonKingFlg, 300));
		Assert.Equal(2, GlobalParam.SPDansionFloor);
		Assert.True(Play.Until(() => PlayerPrefs.GetInt("SPDansionFloor") == 3, 5));
	}
}
