/*
 * Plays whole sessions end to end. Each test drives the game through command scripts passed to
 * play: clicks, frames with a step, hits and scene loads. It then checks the printed text, the
 * enemies' state numbers and the values PlayerModel keeps. Printed lines include what the services
 * write to the console, such as "sound:" or "application: loading", besides the HUD and menu
 * lines. Enemies are followed by counting enemies() and reading state; each asserted number ties a
 * state to what the enemy does next. The expected money and kits start from the first-run wallet
 * that MenuTests asserts: 3000 money, 3 gold and 2 kits.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
	/// <summary>
	/// The campaign, equip, start, win and progress in one session from launch.
	/// </summary>
	[Fact]
	public void firstMissionFromLaunchToTheWinPaysTheBonusAndUnlocksMissionTwo()
	{
		// Buy ammo must come before Start, since Equip hides Start until the rifle has ammo. The
		// frame after Start lets the loaded scene print its HUD mission line.
		string printed = play("click Campaign\nclick Play\nclick Buy ammo\nclick Start\nframes 1");
		Assert.Contains("HUD: Mission: Kill 5 enemies", printed);
		// The win menu is expected with the fifth kill, the quota named in the HUD line above.
		Assert.Contains("menu: win", hit(5));
		// In a campaign mission MenuBar shows the kill count. In Contracts it shows the money
		// earned, as aHitCountsAShot checks.
		Assert.Equal("5", text("MenuBar"));
		// 3600 is the first-run 3000, less the 300 the ammo cost in Equip, plus 900 brought by the
		// win and its kills.
		Assert.Equal(3600, PlayerModel.instance.getMoney());
		Assert.Equal(1, PlayerModel.instance.getAchievedLevel());
		// After the win the game stays paused, so a further hit prints only that line.
		Assert.Equal("the game is paused", play("hit").Trim());
		// Achieved level 1 makes the campaign reopen on Mission 2 with Play shown.
		play("load menu\nclick Campaign");
		Assert.Equal("Mission 2", text("MissionTitle"));
		Assert.True(shown("Play"));
	}

	[Fact]
	public void playerStartsAtTheLevelsPlaceWithTheHintArmorAndKits()
	{
		PlayerModel.instance.setArmory(1);
		string printed = play("click Campaign\nclick Play\nclick Add armor\nclick Buy ammo\nclick Start\nframes 1");
		Assert.Contains("HUD: Mission: Kill 5 enemies", printed);
		Transform player = GameObject.Find("AdvancedPlayerMobile").transform;
		// ToString rounds each axis to one decimal in the invariant culture, so this string pins
		// the spawn place to within 0.05 per axis.
		Assert.Equal("(12.4, 14.0, -51.5)", player.position.ToString());
		Assert.Equal(265, player.eulerAngles.y, 2);
		vp_FPPlayerDamageHandler damage = player.GetComponent<vp_FPPlayerDamageHandler>();
		// One armor lifts both maximum and current health from 1 to 1.5. The armory count of 1 set
		// above is spent, as the last assert shows.
		Assert.Equal(new float[] { 1.5f, 1.5f }, new float[] { damage.MaxHealth, damage.m_CurrentHealth });
		// The 2 kits are the first-run seed, and MenuBar starts at 0 kills.
		Assert.Equal(new string[] { "Health+Armor", "2", "0" }, new string[] { text("HealthLabel"), text("Kits"), text("MenuBar") });
		Assert.Equal(0, PlayerModel.instance.getArmory());
	}

	[Fact]
	public void sitAndStandAndFirstAidAsTheirCommentsSay()
	{
		start("Campaign");
		Transform player = GameObject.Find("AdvancedPlayerMobile").transform;
		play("click SitButton");
		// Sitting lowers the player from the standing height of 14 to 13.2, and the two buttons
		// swap.
		Assert.Equal(13.2f, player.position.y, 3);
		Assert.True(shown("StandButton") && !shown("SitButton"));
		play("click StandButton");
		Assert.Equal(14f, player.position.y, 3);
		Assert.True(shown("SitButton") && !shown("StandButton"));

		vp_FPPlayerDamageHandler damage = player.GetComponent<vp_FPPlayerDamageHandler>();
		play("click Kits");
		// At full health a kit click uses nothing, so the seed of 2 kits stays.
		Assert.Equal(2, PlayerModel.instance.getAids());
		damage.m_CurrentHealth = 0.85f;
		play("click Kits");
		// 0.85 plus the kit's 0.3 gives 1.15, capped at 1, and the count drops from 2 to 1.
		Assert.Equal(1f, damage.m_CurrentHealth);
		Assert.Equal("1", text("Kits"));
		damage.m_CurrentHealth = 0.1f;
		play("click Kits");
		// 0.1 plus 0.3 gives 0.4 with no cap. Using the last kit hides the Kits button.
		Assert.Equal(0.4f, damage.m_CurrentHealth, 3);
		Assert.False(shown("Kits"));
	}

	[Fact]
	public void normalSpawnersKeepTheirLimitAliveAndRefillAfterADeath()
	{
		start("Campaign");
		// Right after the start two enemies exist. After 15 seconds (150 frames of 0.1) the
		// spawners have brought the count to 6.
		Assert.Equal(2, enemies().Count);
		play("frames 150 0.1");
		Assert.Equal(6, enemies().Count);
		play("hit");
		play("frames 20 0.1");
		Assert.Equal(6, enemies().Count);
		// The hit enemy is still in the list, in state 3, so only 5 are in another state.
		Assert.Equal(5, enemies().FindAll(enemy => state(enemy) != 3).Count);
		play("frames 60 0.1");
		// Six more seconds let a replacement bring the count of enemies not in state 3 back to 6.
		Assert.Equal(6, enemies().FindAll(enemy => state(enemy) != 3).Count);
	}

	[Fact]
	public void wavesReleaseTheirGrowingQuotaAndWinAfterTheLastWave()
	{
		startMission(1);
		play("frames 30 0.1");
		// After 3 seconds only the first wave's 2 enemies are out. Killing both makes the HUD
		// announce wave 2 within the next 4 seconds.
		Assert.Equal(2, enemies().Count);
		Assert.Contains("HUD: Wave 2", hit(2) + play("frames 40 0.1"));
		play("frames 60 0.1");
		// Wave 2 releases 4 enemies, twice the first quota. Killing all 4 ends the last wave with
		// a win that lifts the achieved level to 2.
		Assert.Equal(4, enemies().Count);
		Assert.Equal(2, GameManager.gameTypeHandler.currentWave);
		hit(4);
		Assert.Contains("menu: win", play("frames 40 0.1"));
		Assert.Equal(2, PlayerModel.instance.getAchievedLevel());
	}

	[Fact]
	public void enemyLooksWalksAndDiesThenItsSpawnerReplacesIt()
	{
		start("Campaign");
		GameObject enemy = enemies()[0];
		GameObject spawner = enemy.GetComponent<EnemyScript>().bornPosition;
		Func<int> spawned = () => enemies().FindAll(other => other.GetComponent<EnemyScript>().bornPosition == spawner).Count;
		play("frames 1");
		// One frame after the start the enemy is in state 2. It reaches state 0 within 6 seconds,
		// after which half a second of frames carries it more than 0.4 units.
		Assert.Equal(2, state(enemy));
		waitFor(() => state(enemy) == 0, 6);
		Vector3 before = enemy.transform.position;
		play("frames 5 0.1");
		Assert.True((enemy.transform.position - before).magnitude > 0.4f);
		// Waiting until three enemies share its spawner shows the spawner's limit. After the head
		// hit the enemy stays listed, in state 3, through 2.9 seconds and is gone by 3.1. The
		// spawner then refills to 3.
		waitFor(() => spawned() == 3, 10);
		play("hit head");
		Assert.Equal(3, state(enemy));
		play("frames 29 0.1");
		Assert.Contains(enemy, enemies());
		play("frames 2 0.1");
		Assert.DoesNotContain(enemy, enemies());
		waitFor(() => spawned() == 3, 5);
		Assert.Equal(3, spawned());
	}

	[Fact]
	public void aBuddysDeathMakesNearEnemiesAimThenFireOrRunButNotFarOnes()
	{
		start("Campaign");
		play("frames 80 0.1");
		GameObject victim = enemies()[0];
		// After 8 seconds of spawning, enemies within 9 units of the victim count as near and
		// those past 12 as far. The band between is left unchecked.
		List<GameObject> near = enemies().FindAll(enemy => enemy != victim && (enemy.transform.position - victim.transform.position).magnitude < 9);
		List<GameObject> far = enemies().FindAll(enemy => (enemy.transform.position - victim.transform.position).magnitude > 12);
		Assert.NotEmpty(near);
		play("hit");
		// Right after the kill every near enemy is in state 5 and no far one is. Each near one
		// then moves on to state 1 or state 6 within 8 seconds.
		near.ForEach(enemy => Assert.Equal(5, state(enemy)));
		far.ForEach(enemy => Assert.NotEqual(5, state(enemy)));
		foreach (GameObject enemy in near) {
			waitFor(() => state(enemy) == 1 || state(enemy) == 6, 8);
			Assert.True(state(enemy) == 1 || state(enemy) == 6);
		}
	}

	/// <summary>
	/// Every five seconds a kill alerts the dead enemy's buddies, which aim and fire at the player.
	/// </summary>
	[Fact]
	public void alertedEnemiesShootThePlayerAKitHealsAndUnderFireThePlayerDies()
	{
		play("click Training\nclick Start");
		vp_FPPlayerDamageHandler damage = GameObject.Find("AdvancedPlayerMobile").GetComponent<vp_FPPlayerDamageHandler>();
		// Each round runs 5 seconds of frames, then fires a hit, so a kill every 5 seconds keeps
		// alerting enemies. It stops after 30 rounds or once the condition holds, and returns all
		// that was printed.
		Func<Func<bool>, string> underFire = until => {
			string printed = "";
			for (int i = 0; i < 30 && !until(); i++) {
				printed += play("frames 50 0.1\nhit");
			}
			return printed;
		};
		underFire(() => damage.m_CurrentHealth < 1);
		float hurt = damage.m_CurrentHealth;
		Assert.True(hurt < 1);
		// Splitting on the shot text gives one more piece than there are shots, so subtracting 1
		// counts the shots that landed during the kit click.
		int shots = play("click Kits").Split("hits AdvancedPlayerMobile").Length - 1;
		// Expected health is the hurt value plus the kit's 0.3, capped at 1, less 0.05 per shot
		// counted. For example, 0.8 with one shot gives 1.0 minus 0.05, which is 0.95.
		Assert.Equal(Math.Min(1, hurt + 0.3f) - shots * 0.05f, damage.m_CurrentHealth, 3);
		Assert.Equal(1, PlayerModel.instance.getAids());
		// With kits down to 1, further rounds under fire end in the death menu, which pauses the
		// game.
		Assert.Contains("menu: death", underFire(() => vp_TimeUtility.Paused));
	}

	[Fact]
	public void runnersRunAlongTheirSpawnersDirection()
	{
		startMission(3);
		GameObject runner = enemies()[0];
		// A runner is in state 6 from its first frame.
		Assert.Equal(6, state(runner));
		Vector3 before = runner.transform.position;
		play("frames 5 0.1");
		Vector3 direction = runner.GetComponent<EnemyRunnerScript>().bornPosition.transform.rotation * Vector3.forward;
		// Half a second (5 frames of 0.1) must carry the runner 1.5 units along its spawner's
		// forward axis, within 0.01. That is a speed of 3 units a second.
		Assert.True((runner.transform.position - (before + direction * 1.5f)).magnitude < 0.01f);
	}

	[Fact]
	public void aHitCountsAShotTheHeadshotShoutsAndTheKillCountsOnce()
	{
		start("Contracts", 1);
		GameObject enemy = enemies()[0];
		// In this contract a head kill plays the shout and adds 600$ to MenuBar.
		Assert.Contains("sound: headshot shout", play("hit head"));
		Assert.Equal("600$", text("MenuBar"));
		// Sending hitMessage again to the dead enemy pays another 600$, but the kill count stays
		// at 1.
		enemy.SendMessage("hitMessage", "head");
		Assert.Equal("1200$", text("MenuBar"));
		Assert.Equal(1, ((AttackType)GameManager.gameTypeHandler).currentKillsCount);
		// A body kill plays no shout and adds nothing to MenuBar here, yet it counts as the second
		// kill.
		Assert.DoesNotContain("shout", play("hit body"));
		Assert.Equal("1200$", text("MenuBar"));
		Assert.Equal(2, ((AttackType)GameManager.gameTypeHandler).currentKillsCount);
	}

	[Fact]
	public void survivalIsWonWhenItsTimeIsUpAndNotBefore()
	{
		Assert.Contains("HUD: You need to survive", startMission(2));
		// 595 frames of 0.1 are 59.5 seconds with no menu. Ten more frames, to 60.5 seconds, bring
		// the win, so the time limit lies between the two.
		Assert.DoesNotContain("menu:", play("frames 595 0.1"));
		Assert.Contains("menu: win", play("frames 10 0.1"));
		// 4000 against the 3000 seed shows the win paid out, and the achieved level moves to 3.
		Assert.Equal(4000, PlayerModel.instance.getMoney());
		Assert.Equal(3, PlayerModel.instance.getAchievedLevel());
	}

	[Fact]
	public void aTimedKillMissionDiesAtItsTimeButNotAfterItIsWon()
	{
		startMission(5);
		// Three kills fall short of this mission's quota, so its timer brings death within 100
		// seconds and the achieved level stays at 5.
		hit(3);
		Assert.Contains("menu: death", play("frames 1000 0.1"));
		Assert.Equal(5, PlayerModel.instance.getAchievedLevel());

		play("load menu");
		start("Campaign");
		// Played again, the same mission is won with 14 kills. Time.timeScale is set back to 1
		// before the next 100 seconds of frames, and the timer must not turn the win into a death.
		Assert.Contains("menu: win", hit(14));
		Time.timeScale = 1;
		Assert.DoesNotContain("menu: death", play("frames 1000 0.1"));
	}

	[Fact]
	public void runnersEnteringTheBuildingKillThePlayerAndTheRoadEndRemovesThem()
	{
		Assert.Contains("HUD: Don't let enemies to run away", startMission(3));
		// The runner from Spawner South is picked at the start. By the time the player dies,
		// within 10 seconds, it is no longer in the enemy list, and the achieved level stays at 3.
		GameObject southRunner = enemies().Find(enemy => enemy.GetComponent<EnemyRunnerScript>().bornPosition.name == "Spawner South");
		Assert.Contains("menu: death", waitFor(() => vp_TimeUtility.Paused, 10));
		Assert.DoesNotContain(southRunner, enemies());
		Assert.Equal(3, PlayerModel.instance.getAchievedLevel());
	}

	[Fact]
	public void aContractsTicketIsUsedAtTheStartAndLocksItForItsDays()
	{
		start("Contracts");
		Assert.False(PlayerModel.instance.isBusinessTicketBought(0));
		// Starting the contract uses ticket 0 and locks it for a day: 86400 seconds, less up to 10
		// for the time the start took.
		Assert.InRange(PlayerModel.instance.getBusinessLevelRemainingTime(0), 86390, 86400);
		play("load menu\nclick Contracts");
		Assert.True(shown("Locked") && !shown("Play") && !shown("Buy"));
		// The lock timer reads hours, minutes and seconds: 23 or 24 hours right after the start.
		Assert.Matches("^2[34]:[0-5][0-9]:[0-5][0-9]$", text("LockTimer"));
	}

	[Fact]
	public void theShotWithTheLastRoundGoneShowsNoAmmo()
	{
		play("click Campaign\nclick Play");
		// With one round left in the SVD, the first hit uses it and the next hit prints the
		// no-ammo HUD line.
		Snipers.instance.find("SVD").setAmmoCount(1);
		play("frames 1\nclick Start\nframes 1\nhit");
		Assert.Contains("HUD: no ammo", play("hit"));
	}
}
