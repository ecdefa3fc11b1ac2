// Jobs 1-4, 7 and 8: the idle battle, enemies striking back, skills, the attack button,
// treasure and idle EXP, with the rules they rest on.
using System;
using UnityEngine;
using Xunit;

public class BattleTests
{
	/// <summary>
	/// Looks up the objects named prefix plus 0 to count-1 and returns true as soon as one passes
	/// the test. For example, "DeadEnemy" with count 4 checks DeadEnemy0 to DeadEnemy3.
	/// </summary>
	static bool AnyActive(string prefix, int count, Func<GameObject, bool> test)
	{
		for (int i = 0; i < count; i++)
			if (test(Host.Find(prefix + i))) return true;
		return false;
	}

	[Fact]
	public void IdleBattleKillsAndRefillsEnemiesAndCountsRewards()
	{
		Play.Start(Play.Done());
		// Waits up to 20 seconds for any corpse to show, which marks the first kill. By then a
		// gold coin and an EXP popup must exist.
		Assert.True(Play.Until(() => AnyActive("DeadEnemy", 4, d => d.activeSelf), 20));
		Assert.NotNull(Host.Find("GoldCoin(Clone)"));
		Assert.StartsWith("EXP + ", Play.Text("ExpText(Clone)"));
		// Substring(9) drops the nine letters of "DeadEnemy" to get the slot index. So this waits
		// for a corpse that is hidden again while its slot's LiveEnemyObj entry is set, which is a
		// refilled enemy.
		Assert.True(Play.Until(() => AnyActive("DeadEnemy", 4, d => !d.activeSelf && GlobalParam.LiveEnemyObj[int.Parse(d.name.Substring(9))]), 3));
		// Runs 10 more seconds of frames with a condition that never holds, so rewards pile up
		// before the totals are read.
		Play.Until(() => false, 10);
		Assert.True(GlobalParam.HaveExp > 0 && GlobalParam.haveGold > 0);
		Assert.True(long.Parse(Play.Text("ExpLabel")) > 0);
		Assert.EndsWith("G", Play.Text("GoldLabel"));
	}

	[Fact]
	public void FallenMemberShowsDeadAndRevivesOutsideTheDungeon()
	{
		Play.Start(Play.Done());
		// down stays -1 until some LivePlayerObj entry is false. The assignment inside the
		// condition records which member fell.
		int down = -1;
		float depth = 0;
		Assert.True(Play.Until(() =>
		{
			// While waiting, depth keeps the largest distance of any enemy from z = 0. The test
			// then expects that distance to stay 0.
			for (int i = 0; i < 4; i++) depth = Math.Max(depth, Math.Abs(Host.Find("Enemy" + i).transform.position.z));
			return (down = Array.FindIndex(GlobalParam.LivePlayerObj, p => !p)) >= 0;
		}, 60));
		Assert.Equal(0, depth);
		var member = Play.Get<PlayerControoler>("Player" + down);
		Assert.Equal("Dead", member.playerSprite.spriteName);
		Assert.Equal(0, member.HP);
		// Outside a dungeon the fallen member must come back within 5 seconds, with its own sprite
		// and full HP.
		Assert.True(Play.Until(() => GlobalParam.LivePlayerObj[down], 5));
		Assert.Equal("player_" + down, member.playerSprite.spriteName);
		Assert.Equal(member.MaxHP, member.HP);
	}

	[Fact]
	public void SkillShowsCutInThenPlaysOut()
	{
		Play.Start(Play.Done());
		// Waits up to a minute for a skill cut-in. When it shows, the next step must be SKILLPLAY
		// and its label one of the Japanese skill names.
		Assert.True(Play.Until(() => Host.Find("CutInPlate").activeSelf, 60));
		Assert.Equal(GlobalParam.STEP.SKILLPLAY, GlobalParam.nextStep);
		Assert.Contains(Play.Text("CutInText"), PlayerData.SkillNameJp);
		Assert.True(Play.Until(() => GlobalParam.nowStep == GlobalParam.STEP.GAME && !Host.Find("CutInPlate").activeSelf, 2));
	}

	[Fact]
	public void PartySkillsHitEnemiesHealTheMostHurtAndSetCombos()
	{
		Play.Start(Play.Done());
		// Sets nextStep and runs a tenth of a second of frames so the step change is applied
		// before skills are called directly.
		GlobalParam.nextStep = GlobalParam.STEP.TURTREAL;
		Play.Until(() => false, 0.1f);
		var enemies = new EnemyControoler[4];
		for (int i = 0; i < 4; i++) enemies[i] = Play.Get<EnemyControoler>("Enemy" + i);
		// Skill 2 used by member 0 must lower every enemy's HP below its maximum.
		SkillMaster.DoSkill(2, 0);
		foreach (EnemyControoler e in enemies) Assert.True(e.HP < e.HPMax);

		var mage = Play.Get<PlayerControoler>("Player2");
		// HP 1 makes Player2 the most hurt member, so the heal of skill 12 must land on it.
		mage.HP = 1;
		SkillMaster.DoSkill(12, 4);
		// The heal is SkillState[12, 1] percent of MaxHP, truncated and capped at MaxHP. For
		// example, MaxHP 200 at 30 percent heals 60, giving 61.
		long heal = (long)(mage.MaxHP * (PlayerData.SkillState[12, 1] / 100f));
		Assert.Equal(Math.Min(1 + heal, mage.MaxHP), mage.HP);

		// Skill 5 for member 1 must set that member's ComboCount to the skill's value.
		SkillMaster.DoSkill(5, 1);
		Assert.Equal(PlayerData.SkillState[5, 1], Play.Get<PlayerControoler>("Player1").ComboCount);
	}

	[Fact]
	public void EnemySkillsHitThePartyWithTheirPowerOnceAndBuffEnemies()
	{
		Play.Start(Play.Done());
		GlobalParam.nextStep = GlobalParam.STEP.TURTREAL;
		Play.Until(() => false, 0.1f);
		var enemy = Play.Get<EnemyControoler>("Enemy0");
		// Fixing ATK at 1000 lets the damage of enemy skill 15 be computed here.
		enemy.ATK = 1000;
		var party = new PlayerControoler[5];
		for (int i = 0; i < 5; i++) party[i] = Play.Get<PlayerControoler>("Player" + i);
		SkillMaster.DoSkill(15, 0);
		// Which member is hit is not fixed, so the first one below MaxHP is checked.
		int hit = Array.FindIndex(party, p => p.HP < p.MaxHP);
		double atk = (int)(1000 * PlayerData.SkillState[15, 1] / 100f), def = GlobalParam.FixState[hit, 1];
		// Expected damage is atk³ / (atk² + def²); atk 500 and def 500 give 250. The range allows
		// 95% to 105% plus one either way, and the lower bound is capped at MaxHP in case the hit
		// was fatal.
		double damage = atk / (atk * atk + def * def) * atk * atk;
		long lost = party[hit].MaxHP - party[hit].HP;
		Assert.InRange(lost, Math.Min((long)(damage * 0.95) - 1, party[hit].MaxHP), (long)(damage * 1.05) + 1);

		// With HP 1, skill 16 must heal SkillState[16, 1] percent of HPMax, capped at HPMax. Skill
		// 17 must add that percentage of ATK 1000 as a buff and attach an effect.
		enemy.HP = 1;
		SkillMaster.DoSkill(16, 0);
		Assert.Equal(Math.Min(1 + (long)(enemy.HPMax * (PlayerData.SkillState[16, 1] / 100f)), enemy.HPMax), enemy.HP);
		SkillMaster.DoSkill(17, 0);
		Assert.Equal((int)(1000 * (PlayerData.SkillState[17, 1] / 100f)), enemy.upState[0]);
		Assert.NotNull(enemy.stateEffect);
	}

	[Fact]
	public void BuffsEndAfterEightSecondsWithTheirEffect()
	{
		Play.Start(Play.Done());
		Play.Until(() => false, 0.1f);
		var hero = Play.Get<PlayerControoler>("Player0");
		// Skill 1 for member 0 must add SkillState[1, 1] percent of both ATK and DEF as buffs.
		SkillMaster.DoSkill(1, 1);
		Assert.Equal((int)(hero.ATK * (PlayerData.SkillState[1, 1] / 100f)), hero.upState[0]);
		Assert.Equal((int)(hero.DEF * (PlayerData.SkillState[1, 1] / 100f)), hero.upState[1]);
		GameObject effect = hero.stateEffect;
		Assert.NotNull(effect);
		// After 7 seconds the buff must still be there unless the hero has fallen. Within 6 more
		// seconds it must be gone and its effect object destroyed.
		Play.Until(() => false, 7);
		Assert.True(hero.upState[0] > 0 || !GlobalParam.LivePlayerObj[0]);
		Assert.True(Play.Until(() => hero.upState[0] == 0 && hero.upState[1] == 0, 6));
		Assert.True(effect == null);
	}

	[Fact]
	public void AttackButtonMakesTheHeroAttackAtOnce()
	{
		Play.Start(Play.Done());
		Play.Until(() => false, 0.2f);
		long damage = 0;
		// With no frames run after the tap, at least one EnemyHPDamage entry must already hold
		// damage.
		Assert.Null(Host.Tap("Player0", "AttackClock"));
		foreach (long d in GlobalParam.EnemyHPDamage) damage += d;
		Assert.True(damage > 0);
	}

	[Fact]
	public void KilledEnemyMayDropTreasureThatIsGranted()
	{
		Play.Start(Play.Done());
		// A large dropParUp lets a drop come within 30 seconds. The plate then shows either an
		// item 0 to 4, now owned once, or a 12G prize.
		GlobalParam.dropParUp = 10000;
		Assert.True(Play.Until(() => Host.Find("GetItemPlate").activeSelf, 30));
		string text = Play.Text("ItemText");
		bool item = Array.Exists(new[] { 0, 1, 2, 3, 4 }, i => text == DropItemData.ItemNameJP[i] && PlayerPrefs.GetInt("HaveItem" + i) == 1);
		Assert.True(item || text == "12G", text);
	}

	[Fact]
	public void TreasureSellsANinthCopyAndGoldScalesWithTheMission()
	{
		// Every item 0 to 4 is already owned 9 times and the area is 1. So a drawn item must be
		// sold rather than kept, and a gold prize must be 24G instead of 12G.
		Play.Start(Play.Done("HaveItem0", "9", "HaveItem1", "9", "HaveItem2", "9", "HaveItem3", "9", "HaveItem4", "9", "currentArea", "1"));
		GlobalParam.nextStep = GlobalParam.STEP.TURTREAL;
		GameObject prefab = Play.Get<EnemyControoler>("Enemy0").TorejarBox;
		bool sold = false, gold = false;
		// Draws are random, so up to 40 boxes are opened until both a sale and a gold prize have
		// been seen.
		for (int n = 0; n < 40 && !(sold && gold); n++)
		{
			var box = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(), new Quaternion());
			// A box made by Instantiate here has no scene links, so both controllers are set
			// before GetDropID is sent.
			box.GetComponent<TorejyarBox>().battleViewController = Play.Get<BattleViewController>("BattleContrller");
			box.GetComponent<TorejyarBox>().soundController = Play.Get<SoundController>("SoundController");
			long before = GlobalParam.haveGold;
			box.SendMessage("GetDropID");
			string text = Play.Text("ItemText");
			if (text == "24G") gold = GlobalParam.haveGold - before == 24;
			else
			{
				int id = Array.FindIndex(DropItemData.ItemNameJP, name => text.StartsWith(name + "  "));
				// A sale label is the name, two spaces, the price ItemState[id, 2] and a Japanese
				// suffix. Exactly that price is added to gold, and the owned count stays 9.
				Assert.Equal(DropItemData.ItemNameJP[id] + "  " + DropItemData.ItemState[id, 2] + "Gで売却", text);
				Assert.Equal(DropItemData.ItemState[id, 2], GlobalParam.haveGold - before);
				Assert.Equal(9, PlayerPrefs.GetInt("HaveItem" + id));
				sold = true;
			}
		}
		Assert.True(sold && gold);
	}

	[Fact]
	public void CorpseSplitsGoldIntoCoinsThatPayItAll()
	{
		Play.Start(Play.Done());
		GlobalParam.nextStep = GlobalParam.STEP.TURTREAL;
		Play.Until(() => false, 3);
		long before = GlobalParam.haveGold;
		GameObject corpse = Host.Find("DeadEnemy0");
		corpse.SetActive(true);
		// ChoiceSprite with 0 must make two coins. Within 1.5 seconds they must pay exactly
		// enemyParam[0, 6] in total.
		corpse.SendMessage("ChoiceSprite", 0);
		Assert.Equal(2, EngineLoop.objects.FindAll(o => o.name == "GoldCoin(Clone)").Count);
		Play.Until(() => false, 1.5f);
		Assert.Equal(GameData.enemyParam[0, 6], GlobalParam.haveGold - before);
	}

	[Fact]
	public void TimeAwayGivesExpAtStartOnResumeAndEveryFiveSeconds()
	{
		// An ExpAddTime one hour old must grant EXP at start and be rewritten to a time newer than
		// five seconds ago.
		Play.Start(Play.Done("ExpAddTime", Play.Ticks(3600)));
		long start = GlobalParam.HaveExp;
		Assert.True(start > 0);
		Assert.True(long.Parse(PlayerPrefs.GetString("ExpAddTime")) > long.Parse(Play.Ticks(5)));

		GlobalParam.nextStep = GlobalParam.STEP.TURTREAL;
		// Resetting the time to an hour ago and then pausing and resuming must add the same EXP
		// again, within 2.
		PlayerPrefs.SetString("ExpAddTime", Play.Ticks(3600));
		Host.Command("pause");
		Host.Command("resume");
		Assert.InRange(GlobalParam.HaveExp - start, start - 2, start + 2);

		// The check that runs every five seconds must also pay an hour-old time, so 5.1 seconds
		// gives a third equal share.
		PlayerPrefs.SetString("ExpAddTime", Play.Ticks(3600));
		Play.Until(() => false, 5.1f);
		Assert.InRange(GlobalParam.HaveExp - 2 * start, start - 2, start + 2);
	}

	[Fact]
	public void TimePastTwelveHoursCountsOneTwoThousandth()
	{
		// Twelve hours away sets the base. Another 200,000 seconds must add only a two-thousandth
		// of that, worth 100 seconds: a base of 43,200 adds about 100.
		Play.Start(Play.Done("ExpAddTime", Play.Ticks(43200)));
		long twelveHours = GlobalParam.HaveExp;
		Play.Start(Play.Done("ExpAddTime", Play.Ticks(43200 + 2000 * 100)));
		Assert.InRange(GlobalParam.HaveExp - twelveHours, twelveHours * 100 / 43200 - 1, twelveHours * 100 / 43200 + 1);
	}

	[Fact]
	public void StatsGrowWithLevelAndOwnedItems()
	{
		Play.Start(Play.Done("PlayerLV0", "3", "PlayerLV1", "5", "HaveItem0", "2", "HaveItem2", "1"));
		// For level 3 the base stat is multiplied by 4 and then by 13/10; for level 5, by 6 and by
		// 15/10. Each owned copy adds ItemState[id, 1]. For example, base 10 at level 3 with two
		// copies of a 5-point item gives 52 + 10 = 62.
		Assert.Equal((long)(PlayerData.PlayerState[0, 0] * 4 * 13 / 10) + 2 * DropItemData.ItemState[0, 1], GlobalParam.FixState[0, 0]);
		Assert.Equal((long)(PlayerData.PlayerState[1, 2] * 6 * 15 / 10) + DropItemData.ItemState[2, 1], GlobalParam.FixState[1, 2]);
		// Column 3 stays at its base value at level 3.
		Assert.Equal((long)PlayerData.PlayerState[0, 3], GlobalParam.FixState[0, 3]);
		// Level 3 leaves member 0 at skill state 1, while level 5 gives member 1 state 2.
		Assert.Equal(1, GlobalParam.playerSkillState[0]);
		Assert.Equal(2, GlobalParam.playerSkillState[1]);
	}
}
